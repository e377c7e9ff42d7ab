/*
 * Lists four GUI element kinds; Label is zero and is the default.
 */
using GartaZa;
using UnityEngine;
using UnityEngine.UI;

public enum GUIType
{
    Label,
    Button,
    InputField,
    Separator,
}
