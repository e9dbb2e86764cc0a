// Stands in for UnityEngine.UI: graphics hold their values, controls hold theirs and call their listeners; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class CanvasRenderer : Component
    {
        Color color = Color.white;
        public void SetColor(Color color) { this.color = color; }
        public Color GetColor() { return color; }
        public void SetAlpha(float alpha) { color.a = alpha; }
        public float GetAlpha() { return color.a; }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        /// <summary>
        /// A plain field in this stub, so writing it changes nothing else; in Unity, Graphic.color
        /// is a property whose setter marks the vertices dirty.
        /// </summary>
        public Color color = Color.white;
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>(); } }
        /// <summary>
        /// Empty in this stub, so nothing is rebuilt and no BaseMeshEffect.ModifyMesh runs from it;
        /// in Unity this marks the graphic for a geometry rebuild, and that rebuild runs the mesh
        /// effects.
        /// </summary>
        public virtual void SetVerticesDirty() { }

        // No fade is drawn: the canvas renderer takes the target color at once.
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            var cr = canvasRenderer;
            if (cr == null) return;
            if (!useAlpha) targetColor.a = cr.GetAlpha();
            cr.SetColor(targetColor);
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment = TextAnchor.UpperLeft;
    }

    public class Image : MaskableGraphic { public Sprite sprite; }

    public class RawImage : MaskableGraphic { public Texture texture; }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        public float fadeDuration;

        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = Color.white,
                    highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f),
                    pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f),
                    disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f),
                    fadeDuration = 0.1f
                };
            }
        }
    }

    public class Selectable : UIBehaviour
    {
        protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }

        bool m_Interactable = true;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public Graphic targetGraphic;

        // A change of interactable moves the control to its normal or disabled state.
        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                DoStateTransition(value ? SelectionState.Normal : SelectionState.Disabled, false);
            }
        }

        public virtual bool IsInteractable() { return m_Interactable; }

        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
            if (targetGraphic == null) return;
            Color c = state == SelectionState.Highlighted ? colors.highlightedColor
                : state == SelectionState.Pressed ? colors.pressedColor
                : state == SelectionState.Disabled ? colors.disabledColor : colors.normalColor;
            targetGraphic.CrossFadeColor(c, instant ? 0f : colors.fadeDuration, true, true);
        }
    }

    // A click (from the host, as the event system would send it) invokes onClick when the button is active and interactable.
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [NonSerialized] ButtonClickedEvent m_onClick;
        public ButtonClickedEvent onClick { get { return m_onClick ?? (m_onClick = new ButtonClickedEvent()); } set { m_onClick = value; } }

        /// <summary>
        /// This stub ignores eventData, so a click with any pointer button invokes onClick; Unity's
        /// Button reacts only to the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff;

        internal void Register(Toggle t) { if (!toggles.Contains(t)) toggles.Add(t); }
        internal void Unregister(Toggle t) { toggles.Remove(t); }
        internal void NotifyToggleOn(Toggle on) { foreach (var t in toggles.ToArray()) if (t != on && t.isOn) t.isOn = false; }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [NonSerialized] ToggleEvent m_onValueChanged;
        public ToggleEvent onValueChanged { get { return m_onValueChanged ?? (m_onValueChanged = new ToggleEvent()); } set { m_onValueChanged = value; } }
        bool m_IsOn;
        ToggleGroup m_Group;

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null) m_Group.Unregister(this);
                m_Group = value;
                if (m_Group != null) { m_Group.Register(this); if (m_IsOn) m_Group.NotifyToggleOn(this); }
            }
        }

        // Setting a new value calls the listeners; turning on one toggle of a group turns the others off.
        public bool isOn
        {
            get { return m_IsOn; }
            // In this stub, code that sets isOn to false can turn off the last toggle of a group;
            // in Unity, Toggle keeps that toggle on when its active group does not allow
            // switch-off. Here only OnPointerClick enforces allowSwitchOff.
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && m_Group != null) m_Group.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>
        /// Like the button, this stub ignores which pointer button clicked; Unity's Toggle acts
        /// only on the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            if (m_IsOn && m_Group != null && !m_Group.allowSwitchOff) return;
            isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [NonSerialized] SliderEvent m_onValueChanged;
        public SliderEvent onValueChanged { get { return m_onValueChanged ?? (m_onValueChanged = new SliderEvent()); } set { m_onValueChanged = value; } }
        public float minValue, maxValue = 1f;
        float m_Value;

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        [Serializable]
        public class OptionData
        {
            public string text;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        public List<OptionData> options = new List<OptionData>();
        [NonSerialized] DropdownEvent m_onValueChanged;
        public DropdownEvent onValueChanged { get { return m_onValueChanged ?? (m_onValueChanged = new DropdownEvent()); } set { m_onValueChanged = value; } }
        int m_Value;

        public int value
        {
            get { return m_Value; }
            set
            {
                int v = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable { public string text = ""; }

    public struct UIVertex { public Vector3 position; }

    public class VertexHelper
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        public int currentVertCount { get { return verts.Count; } }
        public void AddVert(UIVertex v) { verts.Add(v); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = verts[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { verts[i] = vertex; }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
