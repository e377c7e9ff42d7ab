/*
 * Declares the kinds of HTML element and XML tag. Both enums use sequential values from zero in
 * declaration order.
 */
using System;
using UnityEngine;

namespace FairyGUI.Utils
{
    public enum HtmlElementType
    {
        Text,
        Link,
        Image,
        Input,
        Select,
        Object,
        LinkEnd
    }

    public enum XMLTagType
    {
        Start,
        End,
        Void,
        CDATA,
        Comment,
        Instruction
    }
}
