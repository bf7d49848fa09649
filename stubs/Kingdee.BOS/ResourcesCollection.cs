// Stand-in for the platform's per-type resource reader (Kingdee.BOS), which cannot be had here.
// It reads the string resources embedded beside a type (Namespace.Type.resources) for a culture;
// a name that no resource holds reads as null.
using System;
using System.Globalization;
using System.Resources;

namespace Kingdee.BOS.SystemFramework
{
    public class ResourcesCollection
    {
        private readonly ResourceManager _manager;

        public ResourcesCollection(Type owner)
        {
            _manager = new ResourceManager(owner);
        }

        public CultureInfo Culture { get; set; }

        public string this[string name]
        {
            get
            {
                try
                {
                    return _manager.GetString(name, Culture);
                }
                catch (MissingManifestResourceException)
                {
                    return null;
                }
            }
        }
    }
}
