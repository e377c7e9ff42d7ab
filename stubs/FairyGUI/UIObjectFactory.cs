// Stand-in for FairyGUI's UIObjectFactory: which class a package item is built as (the class the
// game registers for the item's URL, else the item's extension base class), and which class
// serves as loader.
using System;
using System.Collections.Generic;

namespace FairyGUI
{
    public class UIObjectFactory
    {
        private static readonly Dictionary<string, Type> _packageItemExtensions = new Dictionary<string, Type>();
        private static Type _loaderType;

        // url: "ui://" + package id + item id, or "ui://" + package name + "/" + item name.
        public static void SetPackageItemExtension(string url, Type type)
        {
            if (url == null)
            {
                throw new ArgumentNullException(nameof(url));
            }
            _packageItemExtensions[url] = type;
        }

        public static void SetLoaderExtension(Type type)
        {
            _loaderType = type;
        }

        internal static GObject NewObject(PackageItem item)
        {
            Type type;
            if (_packageItemExtensions.TryGetValue(item.url, out type)
                || _packageItemExtensions.TryGetValue(UIPackage.URL_PREFIX + item.owner.name + "/" + item.name, out type))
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
                case "Label":
                    return new GLabel();
                case "ProgressBar":
                    return new GProgressBar();
                case "Slider":
                    return new GSlider();
                case "ComboBox":
                    return new GComboBox();
                case "ScrollBar":
                    return new GScrollBar();
                default:
                    throw new Exception("FairyGUI: unknown extension '" + item.extension + "' of " + item.url);
            }
        }

        internal static GLoader NewLoader()
        {
            return _loaderType == null ? new GLoader() : (GLoader)Activator.CreateInstance(_loaderType);
        }
    }
}
