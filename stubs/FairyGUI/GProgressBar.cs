// Stand-in for FairyGUI's GProgressBar and GSlider: a value within 0 and max, with
// the "title" child showing it as a percentage.
using System;

namespace FairyGUI
{
    public class GProgressBar : GComponent
    {
        private double _max = 100;
        private double _value = 50;
        private GObject _titleObject;

        public double max
        {
            get { return _max; }
            set
            {
                _max = value;
                Update(_value);
            }
        }

        public double value
        {
            get { return _value; }
            set
            {
                GTween.Kill(this, TweenPropType.Progress);
                _value = value;
                Update(_value);
            }
        }

        // The value is the end value at once; the shown value moves to it over the duration.
        public GTweener TweenValue(double value, float duration)
        {
            double oldValue = _value;
            GTweener tweener = GTween.GetTween(this, TweenPropType.Progress);
            if (tweener != null)
            {
                oldValue = tweener.value.d;
                tweener.Kill();
            }
            _value = value;
            return GTween.ToDouble(oldValue, _value, duration).SetEase(EaseType.Linear).SetTarget(this, TweenPropType.Progress);
        }

        internal override void ConstructExtension()
        {
            _titleObject = GetChild("title");
            Update(_value);
        }

        internal override void SetTweenProperty(TweenPropType propType, TweenValue value)
        {
            if (propType == TweenPropType.Progress)
            {
                Update(value.d);
            }
            else
            {
                base.SetTweenProperty(propType, value);
            }
        }

        /// <summary>
        /// Only the title text follows the value in this stub; FairyGUI's GProgressBar also resizes
        /// or fills its bar by the same ratio.
        /// </summary>
        private void Update(double shownValue)
        {
            if (_titleObject != null)
            {
                _titleObject.text = Percent(shownValue, _max);
            }
        }

        internal static string Percent(double value, double max)
        {
            double ratio = max > 0 ? Math.Max(0, Math.Min(1, value / max)) : 0;
            return (int)Math.Floor(ratio * 100) + "%";
        }
    }

    public class GSlider : GComponent
    {
        private double _max = 100;
        private double _value = 50;
        private GObject _titleObject;

        public double max
        {
            get { return _max; }
            set
            {
                _max = value;
                Update();
            }
        }

        public double value
        {
            get { return _value; }
            set
            {
                _value = value;
                Update();
            }
        }

        // Fired when the player moves the slider.
        public EventListener onChanged
        {
            get { return GetEventListener("onChanged"); }
        }

        internal override void ConstructExtension()
        {
            _titleObject = GetChild("title");
            Update();
        }

        private void Update()
        {
            if (_titleObject != null)
            {
                _titleObject.text = GProgressBar.Percent(_value, _max);
            }
        }
    }
}
