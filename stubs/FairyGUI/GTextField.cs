// Stand-in for FairyGUI's text objects (GTextField, GRichTextField, GTextInput, TextFormat). The
// text is kept as given (UBB and HTML markup included); SetVar/FlushVars fill the "{name}" and
// "{name=default}" slots of the text into the text that would be shown.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace FairyGUI
{
    public class TextFormat
    {
        public int size;
        public Color color;
    }

    public class GTextField : GObject
    {
        private string _text = string.Empty;
        private string _shownText = string.Empty;
        private Dictionary<string, string> _templateVars;
        private readonly TextFormat _textFormat = new TextFormat();

        // The text as set, with any "{name}" slots left in it.
        public override string text
        {
            get { return _text; }
            set
            {
                _text = value ?? string.Empty;
                UpdateShownText();
            }
        }

        public void SetText(string value)
        {
            text = value;
        }

        // The text that would be drawn: the text with its slots filled from the variables as of
        // the last FlushVars or text change.
        internal string shownText
        {
            get { return _shownText; }
        }

        // Sets a slot's value; the shown text changes at the next FlushVars.
        public GTextField SetVar(string name, string value)
        {
            if (_templateVars == null)
            {
                _templateVars = new Dictionary<string, string>();
            }
            _templateVars[name] = value;
            return this;
        }

        public void FlushVars()
        {
            UpdateShownText();
        }

        public TextFormat textFormat
        {
            get { return _textFormat; }
        }

        public Color color
        {
            get { return _textFormat.color; }
            set { _textFormat.color = value; }
        }

        public AutoSizeType autoSize { get; set; }

        public bool UBBEnabled { get; set; }

        private void UpdateShownText()
        {
            _shownText = _templateVars == null ? _text : FillSlots(_text, _templateVars);
        }

        // "{name}" takes the variable's value or nothing, "{name=default}" the value or the
        // default; "\{" is a plain brace, and so is a "{" with no closing brace.
        private static string FillSlots(string template, Dictionary<string, string> vars)
        {
            var sb = new StringBuilder();
            int i = 0;
            while (i < template.Length)
            {
                char c = template[i];
                if (c == '\\' && i + 1 < template.Length && template[i + 1] == '{')
                {
                    sb.Append('{');
                    i += 2;
                    continue;
                }
                int close = c == '{' ? template.IndexOf('}', i + 1) : -1;
                if (close == -1)
                {
                    sb.Append(c);
                    i++;
                    continue;
                }
                string slot = template.Substring(i + 1, close - i - 1);
                if (slot.Length == 0)
                {
                    sb.Append("{}");
                }
                else
                {
                    int eq = slot.IndexOf('=');
                    string key = eq == -1 ? slot : slot.Substring(0, eq);
                    string value;
                    if (!vars.TryGetValue(key, out value))
                    {
                        value = eq == -1 ? string.Empty : slot.Substring(eq + 1);
                    }
                    sb.Append(value);
                }
                i = close + 1;
            }
            return sb.ToString();
        }
    }

    public class GRichTextField : GTextField
    {
    }

    public class GTextInput : GTextField
    {
    }
}
