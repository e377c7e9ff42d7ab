// Host-side input for the start program and the tests: what a player's finger and keyboard do to
// the UI. FairyGUI gets touches and typing from the engine's input; this stand-in reads none, so
// the host calls these instead: a tap on an object, text typed into an input, a link clicked in a
// rich text, a slider moved. Each returns false (and does nothing) when a player could not reach
// the object: disposed, not under GRoot.inst, hidden (by code or by its controller's page) or
// untouchable (itself or a parent).
namespace FairyGUI
{
    public static class HostInput
    {
        // Null if a tap can reach the object, else why not.
        public static string WhyNotTappable(GObject target)
        {
            if (target == null)
            {
                return "no object";
            }
            if (target.isDisposed)
            {
                return "disposed";
            }
            if (!target.onStage)
            {
                return "not on the stage";
            }
            for (GObject obj = target; obj != null; obj = obj.parent)
            {
                if (!obj.visible || !obj.internalVisible)
                {
                    return "hidden" + (obj == target ? string.Empty : " (parent '" + obj.name + "')");
                }
                if (!obj.touchable)
                {
                    return "not touchable" + (obj == target ? string.Empty : " (parent '" + obj.name + "')");
                }
            }
            return null;
        }

        // Whether the object is on the stage and displayed with all its parents.
        public static bool IsShown(GObject target)
        {
            if (target == null || target.isDisposed || !target.onStage)
            {
                return false;
            }
            for (GObject obj = target; obj != null; obj = obj.parent)
            {
                if (!obj.visible || !obj.internalVisible)
                {
                    return false;
                }
            }
            return true;
        }

        // Whether the object itself listens for taps (onClick).
        public static bool ListensToTaps(GObject target)
        {
            return target.HasListeners("onClick");
        }

        // A tap on the object: onClick bubbles from the object up to GRoot.
        public static bool Tap(GObject target)
        {
            if (WhyNotTappable(target) != null)
            {
                return false;
            }
            Bubble(target, "onClick", null);
            return true;
        }

        // The player types the text into the input, replacing what was there.
        public static bool Type(GTextInput input, string text)
        {
            if (WhyNotTappable(input) != null)
            {
                return false;
            }
            input.text = text;
            return true;
        }

        // A click on the link with the id in a rich text: onClickLink, with the id as data,
        // bubbles from the text up.
        public static bool ClickLink(GObject textField, string linkId)
        {
            if (WhyNotTappable(textField) != null)
            {
                return false;
            }
            Bubble(textField, "onClickLink", linkId);
            return true;
        }

        // The player drags the slider to the value (kept within 0 and max): onChanged.
        public static bool Slide(GSlider slider, double value)
        {
            if (WhyNotTappable(slider) != null)
            {
                return false;
            }
            slider.value = System.Math.Max(0, System.Math.Min(slider.max, value));
            slider.DispatchEvent("onChanged");
            return true;
        }

        // The text as it would be shown: "{name}" slots filled from the variables set with SetVar
        // as of the last FlushVars.
        public static string ShownText(GTextField field)
        {
            return field.shownText;
        }

        // Calls the listeners of the type on the object, then on each parent up the tree.
        private static void Bubble(GObject target, string type, object data)
        {
            for (GObject obj = target; obj != null; obj = obj.parent)
            {
                obj.DispatchEvent(type, data);
            }
        }
    }
}
