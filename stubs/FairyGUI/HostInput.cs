// Host-side input for the start program and the tests: what a player's finger and keyboard do to
// the UI. FairyGUI gets touches and typing from the engine's input; this stand-in reads none, so
// the host calls these instead: a tap on an object, text typed into an input, a link clicked in a
// rich text, a slider moved. Each returns false (and does nothing) when a player could not reach
// the object: disposed, not under GRoot.inst, hidden or untouchable (itself or a parent).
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
                if (!obj.visible)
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

        // Whether the object is on the stage and visible with all its parents.
        public static bool IsShown(GObject target)
        {
            if (target == null || target.isDisposed || !target.onStage)
            {
                return false;
            }
            for (GObject obj = target; obj != null; obj = obj.parent)
            {
                if (!obj.visible)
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

        // A tap at the object's centre: onTouchBegin and onTouchEnd bubble from the object up to
        // the Stage, then onClick bubbles up to GRoot. On the way a Check or Radio button changes
        // its selected state before its click listeners run, and a list item's click selects it in
        // its list and fires the list's onClickItem after the item's listeners. A tap elsewhere
        // takes the keyboard focus from a text input (onFocusOut); a tap on an input gives it.
        public static bool Tap(GObject target)
        {
            if (WhyNotTappable(target) != null)
            {
                return false;
            }
            UnityEngine.Vector2 pos = target.LocalToGlobal(new UnityEngine.Vector2(target.width / 2, target.height / 2));
            Stage.inst.touchPosition = pos;
            var evt = new InputEvent { x = pos.x, y = pos.y };
            if (Stage.inst.focus != null && Stage.inst.focus != target)
            {
                LoseFocus();
            }
            target.BubbleEvent("onTouchBegin", null, evt);
            if (target is GTextInput && Stage.inst.focus != target)
            {
                Stage.inst.focus = target;
                target.DispatchEvent("onFocusIn");
            }
            target.BubbleEvent("onTouchEnd", null, evt);

            var context = new EventContext(target, null, evt);
            for (GObject obj = target; obj != null && !(obj is GRoot); obj = obj.parent)
            {
                var button = obj as GButton;
                if (button != null)
                {
                    button.HandleClick();
                }
                if (obj.HasListeners("onClick"))
                {
                    context.sender = obj;
                    obj.onClick.Invoke(context);
                }
                var list = obj.parent as GList;
                if (list != null)
                {
                    list.HandleItemClick(obj);
                }
                if (context.isPropagationStopped)
                {
                    break;
                }
            }
            return true;
        }

        // The player taps the input, types the text (replacing what was there: onChanged) and
        // leaves the field (onFocusOut); with submit, confirms it first with the keyboard's Enter
        // or Done (onSubmit).
        public static bool Type(GTextInput input, string text, bool submit = false)
        {
            if (WhyNotTappable(input) != null)
            {
                return false;
            }
            if (Stage.inst.focus != input)
            {
                if (Stage.inst.focus != null)
                {
                    LoseFocus();
                }
                Stage.inst.focus = input;
                input.DispatchEvent("onFocusIn");
            }
            input.text = text;
            input.DispatchEvent("onChanged");
            if (submit)
            {
                input.DispatchEvent("onSubmit");
            }
            LoseFocus();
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
            textField.BubbleEvent("onClickLink", linkId);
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

        private static void LoseFocus()
        {
            GObject old = Stage.inst.focus;
            Stage.inst.focus = null;
            if (old != null && !old.isDisposed)
            {
                old.DispatchEvent("onFocusOut");
            }
        }
    }
}
