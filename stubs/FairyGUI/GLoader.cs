// Stand-in for FairyGUI's GLoader: a loader keeps the url or texture it is given and
// how it would be fitted; nothing is loaded or drawn.
using UnityEngine;

namespace FairyGUI
{
    public class GLoader : GObject
    {
        private string _url;
        private NTexture _texture;

        // Setting a url clears a texture set before, and setting a texture clears the url.
        public string url
        {
            get { return _url; }
            set
            {
                if (_url == value)
                {
                    return;
                }
                _url = value;
                _texture = null;
            }
        }

        public NTexture texture
        {
            get { return _texture; }
            set
            {
                _url = null;
                _texture = value;
            }
        }

        public FillType fill { get; set; }

        public AlignType align { get; set; }

        public VertAlignType verticalAlign { get; set; }

        public Material material { get; set; }

        public override void Dispose()
        {
            _texture = null;
            base.Dispose();
        }
    }
}
