using System;
using Carbon.Enums;

namespace Carbon.DataModel
{
    /// <summary>
    /// One full-text rule of a filter: where to look, whether Content must or must not occur, and
    /// how the rule is joined with the next one.
    /// </summary>
    public class FullTextSearchItem : ICloneable
    {
        public SearchType SearchType { get; set; }
        public IncludeType IncludeType { get; set; }
        public string Content { get; set; }
        public AndOrType AndOrType { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
