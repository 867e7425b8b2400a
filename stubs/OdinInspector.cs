// Stand-in for Odin Inspector (Sirenix.OdinInspector), an editor plug-in: its attributes only
// mark the inspector, and SerializedMonoBehaviour is a plain MonoBehaviour.
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public enum ButtonSizes { Gigantic }

    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute(ButtonSizes size = default) { }
    }

    public class FoldoutGroupAttribute : Attribute
    {
        public FoldoutGroupAttribute(string groupName) { }
    }

    public class LabelTextAttribute : Attribute
    {
        public LabelTextAttribute(string text) { }
    }

    public class AssetsOnlyAttribute : Attribute { }

    public class InlineEditorAttribute : Attribute { }

    public class SerializedMonoBehaviour : MonoBehaviour { }
}
