// Stand-in for the Unity engine's UI Slider: keeps its range and value (kept within the range) and reports value changes to onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        private float m_MinValue;

        [SerializeField]
        private float m_MaxValue = 1f;

        [SerializeField]
        private float m_Value;

        [SerializeField]
        private SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                m_MinValue = value;
                Set(m_Value);
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                Set(m_Value);
            }
        }

        public virtual float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            // Unlike Unity's Slider, there is no wholeNumbers setting here, so the value is never
            // rounded, and no fill or handle visuals are updated.
            float newValue = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_Value == newValue)
            {
                return;
            }
            m_Value = newValue;
            m_OnValueChanged.Invoke(newValue);
        }
    }
}
