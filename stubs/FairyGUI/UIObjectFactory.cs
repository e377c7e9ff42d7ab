// Stand-in for FairyGUI's UIObjectFactory: which class a package item is built as (the class the
// game registers for the item's URL, else the item's extension base class).
using System;
using System.Collections.Generic;

namespace FairyGUI
{
    public class UIObjectFactory
    {
        private static readonly Dictionary<string, Type> _packageItemExtensions = new Dictionary<string, Type>();

        // url: "ui://" + package id + item id.
        public static void SetPackageItemExtension(string url, Type type)
        {
            if (url == null)
            {
                throw new ArgumentNullException(nameof(url));
            }
            _packageItemExtensions[url] = type;
        }

        internal static GObject NewObject(PackageItem item)
        {
            Type type;
            if (_packageItemExtensions.TryGetValue(item.url, out type))
            {
                return (GObject)Activator.CreateInstance(type);
            }
            switch (item.extension)
            {
                case null:
                case "":
                case "Component":
                    return new GComponent();
                case "Button":
                    return new GButton();
                case "ProgressBar":
                    return new GProgressBar();
                case "Slider":
                    return new GSlider();
                default:
                    throw new Exception("FairyGUI: unknown extension '" + item.extension + "' of " + item.url);
            }
        }
    }
}
