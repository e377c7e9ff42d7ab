// Stand-in for FairyGUI's UIPackage and PackageItem. A package is read from its description, a
// JSON text asset under Resources (the package's id, its dependencies and its components with
// their children, controllers and transitions; a child's display gear, a list's items);
// CreateObject builds a component from it.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace FairyGUI
{
    internal class PackageItem
    {
        internal ItemDescription description;

        public UIPackage owner;
        public string id;
        public string name;

        public string extension
        {
            get { return description.extension; }
        }

        // "ui://" + package id + item id.
        public string url
        {
            get { return UIPackage.URL_PREFIX + owner.id + id; }
        }
    }

    public class UIPackage
    {
        public const string URL_PREFIX = "ui://";

        private static readonly List<UIPackage> _packages = new List<UIPackage>();

        private readonly Dictionary<string, PackageItem> _itemsById = new Dictionary<string, PackageItem>();
        private readonly Dictionary<string, PackageItem> _itemsByName = new Dictionary<string, PackageItem>();
        private string _assetPath;

        public string id { get; private set; }

        public string name { get; private set; }

        // Loads the description at the Resources path (e.g. "FGUI/ZM_Lobby_03"), and the packages
        // it depends on from the same folder. A package already added is returned as it is.
        public static UIPackage AddPackage(string assetPath)
        {
            foreach (var p in _packages)
            {
                if (p._assetPath == assetPath)
                {
                    return p;
                }
            }
            // FairyGUI loads assetPath + "_fui" as a binary description; this stub loads assetPath
            // itself as JSON, so the same path names different assets in the two.
            var asset = Resources.Load<TextAsset>(assetPath);
            if (asset == null)
            {
                throw new Exception("FairyGUI: Cannot load ui package in '" + assetPath + "'");
            }
            var description = JsonConvert.DeserializeObject<PackageDescription>(asset.text);
            if (description == null || string.IsNullOrEmpty(description.id) || string.IsNullOrEmpty(description.name))
            {
                throw new Exception("FairyGUI: package description '" + assetPath + "' has no name or id");
            }
            UIPackage pkg = GetById(description.id);
            if (pkg != null)
            {
                return pkg;
            }
            pkg = new UIPackage();
            pkg._assetPath = assetPath;
            pkg.id = description.id;
            pkg.name = description.name;
            if (description.items != null)
            {
                foreach (var itemDescription in description.items)
                {
                    var item = new PackageItem();
                    item.owner = pkg;
                    item.id = itemDescription.id;
                    item.name = itemDescription.name;
                    item.description = itemDescription;
                    pkg._itemsById[item.id] = item;
                    pkg._itemsByName[item.name] = item;
                }
            }
            _packages.Add(pkg);
            if (description.dependencies != null)
            {
                int slash = assetPath.LastIndexOf('/');
                string folder = slash == -1 ? string.Empty : assetPath.Substring(0, slash + 1);
                foreach (var dependency in description.dependencies)
                {
                    if (GetByName(dependency) == null)
                    {
                        AddPackage(folder + dependency);
                    }
                }
            }
            return pkg;
        }

        public static void RemovePackage(string packageIdOrName)
        {
            UIPackage pkg = GetById(packageIdOrName) ?? GetByName(packageIdOrName);
            if (pkg == null)
            {
                throw new Exception("unknown package: " + packageIdOrName);
            }
            _packages.Remove(pkg);
        }

        public static UIPackage GetByName(string name)
        {
            foreach (var p in _packages)
            {
                if (p.name == name)
                {
                    return p;
                }
            }
            return null;
        }

        private static UIPackage GetById(string id)
        {
            foreach (var p in _packages)
            {
                if (p.id == id)
                {
                    return p;
                }
            }
            return null;
        }

        // Null (and an error in the log) if the package is not added or has no such item.
        public static GObject CreateObject(string pkgName, string resName)
        {
            UIPackage pkg = GetByName(pkgName);
            if (pkg == null)
            {
                Debug.LogError("FairyGUI: package not found - " + pkgName);
                return null;
            }
            PackageItem item;
            if (!pkg._itemsByName.TryGetValue(resName, out item))
            {
                Debug.LogError("FairyGUI: resource not found - " + resName + " in " + pkgName);
                return null;
            }
            return Build(item);
        }

        public static GObject CreateObjectFromURL(string url)
        {
            PackageItem item = GetItemByURL(url);
            if (item == null)
            {
                Debug.LogError("FairyGUI: resource not found - " + url);
                return null;
            }
            return Build(item);
        }

        public static string GetItemURL(string pkgName, string resName)
        {
            UIPackage pkg = GetByName(pkgName);
            PackageItem item;
            if (pkg == null || !pkg._itemsByName.TryGetValue(resName, out item))
            {
                return null;
            }
            return item.url;
        }

        // url: "ui://" + package id (8 characters) + item id.
        internal static PackageItem GetItemByURL(string url)
        {
            if (url == null || !url.StartsWith(URL_PREFIX, StringComparison.Ordinal) || url.Length <= URL_PREFIX.Length + 8)
            {
                return null;
            }
            UIPackage pkg = GetById(url.Substring(URL_PREFIX.Length, 8));
            PackageItem item = null;
            if (pkg != null)
            {
                pkg._itemsById.TryGetValue(url.Substring(URL_PREFIX.Length + 8), out item);
            }
            return item;
        }

        // Makes the item's class, adds its controllers, children and transitions from the
        // description, then lets the class read them in ConstructFromXML.
        private static GObject Build(PackageItem item)
        {
            ItemDescription d = item.description;
            GObject obj = UIObjectFactory.NewObject(item);
            obj.packageItem = item;
            obj.SetSize(d.width, d.height);
            var com = obj as GComponent;
            if (com == null)
            {
                return obj;
            }
            if (d.controllers != null)
            {
                foreach (var c in d.controllers)
                {
                    com.AddController(new Controller(c.name, c.pages));
                }
            }
            if (d.children != null)
            {
                foreach (var childDescription in d.children)
                {
                    GObject child = com.AddChild(BuildChild(childDescription, item));
                    GearDescription gear = childDescription.gearDisplay;
                    if (gear != null)
                    {
                        Controller controller = com.GetController(gear.controller);
                        if (controller == null || gear.pages == null || !gear.pages.TrueForAll(controller.HasPage))
                        {
                            throw new Exception("FairyGUI: child '" + childDescription.name + "' of " + item.url + " has a display gear of an unknown controller or page");
                        }
                        child.SetGearDisplay(controller, gear.pages);
                    }
                }
            }
            if (d.transitions != null)
            {
                foreach (var t in d.transitions)
                {
                    com.AddTransition(new Transition(com, t.duration));
                }
            }
            com.ConstructExtension();
            com.ConstructFromXML(null);
            return com;
        }

        private static GObject BuildChild(ChildDescription d, PackageItem owner)
        {
            GObject child;
            switch (d.type)
            {
                case "graph":
                    child = new GGraph();
                    break;
                case "image":
                    child = new GImage();
                    break;
                case "text":
                    child = new GTextField();
                    break;
                case "richtext":
                    child = new GRichTextField();
                    break;
                case "inputtext":
                    child = new GTextInput();
                    break;
                case "loader":
                    child = new GLoader();
                    break;
                case "group":
                    child = new GGroup();
                    break;
                case "list":
                    var list = new GList { defaultItem = d.defaultItem };
                    if (d.items != null)
                    {
                        foreach (var url in d.items)
                        {
                            list.AddChild(CreateObjectFromURL(url));
                        }
                    }
                    child = list;
                    break;
                case "component":
                    child = d.src == null ? null : CreateObjectFromURL(d.src);
                    if (child == null)
                    {
                        Debug.LogError("FairyGUI: child '" + d.name + "' of " + owner.url + " refers to a missing item " + d.src);
                        child = new GComponent();
                    }
                    break;
                case "button":
                    child = new GButton();
                    break;
                case "progressbar":
                    child = new GProgressBar();
                    break;
                case "slider":
                    child = new GSlider();
                    break;
                default:
                    throw new Exception("FairyGUI: unknown type '" + d.type + "' of child '" + d.name + "' in " + owner.url);
            }
            child.name = d.name ?? string.Empty;
            if (d.x != null || d.y != null)
            {
                child.SetXY(d.x ?? child.x, d.y ?? child.y);
            }
            if (d.width != null || d.height != null)
            {
                child.SetSize(d.width ?? child.width, d.height ?? child.height);
            }
            if (d.text != null)
            {
                child.text = d.text;
            }
            if (d.visible == false)
            {
                child.visible = false;
            }
            return child;
        }
    }

    // The JSON form of a package description.
    internal class PackageDescription
    {
        public string name;
        public string id;
        public List<string> dependencies;
        public List<ItemDescription> items;
    }

    internal class ItemDescription
    {
        public string id;
        public string name;
        public string extension;
        public float width;
        public float height;
        public List<ControllerDescription> controllers;
        public List<TransitionDescription> transitions;
        public List<ChildDescription> children;
    }

    internal class ControllerDescription
    {
        public string name;
        public List<string> pages;
    }

    internal class TransitionDescription
    {
        public float duration;
    }

    internal class ChildDescription
    {
        public string name;
        public string type;
        public string src;
        public string defaultItem;
        // A list's items given at design time (their URLs).
        public List<string> items;
        public string text;
        public bool? visible;
        public float? x;
        public float? y;
        public float? width;
        public float? height;
        public GearDescription gearDisplay;
    }

    // A child's display gear: shown only while the parent's controller is on one of the pages.
    internal class GearDescription
    {
        public string controller;
        public List<string> pages;
    }
}
