/*
 * Shows a slider's value in a TextMeshPro label as operator text, then the value formatted with
 * valueFormat, then unit text; "x", 1.5 with "0.0" and "s" gives "x1.5s".
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class SliderValueText : MonoBehaviour {
    [SerializeField] private TextMeshProUGUI text;
    [SerializeField] private String valueOperator;
    [SerializeField] private string valueFormat;
    [SerializeField] private String valueUnit;

    public void OnValueChanged(Slider slider) {
        text.text = valueOperator + slider.value.ToString(valueFormat) + valueUnit;
    }
}
