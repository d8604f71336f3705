// Stands in for the maker's VO library (namespace VO.Abstracts): base class giving a type one
// shared instance.
using System;

namespace VO.Abstracts
{
    public abstract class SingletonBase<T> where T : class, new()
    {
        private static readonly Lazy<T> instance = new Lazy<T>(() => new T());

        /// <summary>
        /// The one instance, made on first use (thread-safe).
        /// </summary>
        public static T Instance
        {
            get { return instance.Value; }
        }
    }
}
