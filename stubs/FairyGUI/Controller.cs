// Stand-in for FairyGUI's Controller: a component's named set of pages, one of them selected.
// Of the gears only display is kept: a child shows while its controller is on one of its pages.
using System;
using System.Collections.Generic;

namespace FairyGUI
{
    public class Controller
    {
        public string name;

        private readonly List<string> _pageNames = new List<string>();
        private int _selectedIndex = -1;

        internal Controller(string name, IEnumerable<string> pageNames)
        {
            this.name = name;
            if (pageNames != null)
            {
                _pageNames.AddRange(pageNames);
            }
            if (_pageNames.Count > 0)
            {
                _selectedIndex = 0;
            }
        }

        internal GComponent parent { get; set; }

        // -1 selects no page; an index outside the pages throws.
        public int selectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (_selectedIndex == value)
                {
                    return;
                }
                if (value < -1 || value >= _pageNames.Count)
                {
                    throw new Exception("Invalid selected index " + value + " of controller '" + name + "' (" + _pageNames.Count + " pages)"
                        + (parent != null && parent.packageItem != null ? " in " + parent.packageItem.url : string.Empty));
                }
                _selectedIndex = value;
            }
        }

        public string selectedPage
        {
            get { return _selectedIndex == -1 ? null : _pageNames[_selectedIndex]; }
        }

        internal bool HasPage(string pageName)
        {
            return _pageNames.Contains(pageName);
        }
    }
}
