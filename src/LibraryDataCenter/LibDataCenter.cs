using Features.Repository;
using MergedLookupLibrary;

namespace Carbon.LibraryDataCenter
{
    /// <summary>
    /// Holds the program's one instance of each lookup library. Each library is loaded on its
    /// first use.
    /// </summary>
    public class LibDataCenter
    {
        public static LibDataCenter Instance { get; } = new LibDataCenter();

        private readonly object lockObject = new object();
        private FeatureLookUp featureLookUp;
        private MergedLookupLib mergedLookupLib;

        private LibDataCenter()
        {
        }

        public FeatureLookUp InstanceFeatureLookUp()
        {
            lock (lockObject)
            {
                return featureLookUp ?? (featureLookUp = new FeatureLookUp());
            }
        }

        public MergedLookupLib InstanceMergedLookupLib()
        {
            lock (lockObject)
            {
                return mergedLookupLib ?? (mergedLookupLib = new MergedLookupLib());
            }
        }
    }
}
