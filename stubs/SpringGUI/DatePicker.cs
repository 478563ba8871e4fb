// A stand-in for SpringGUI: the date picker of the bank pages, which holds the chosen date.
using System;
using UnityEngine;

namespace SpringGUI
{
    public class DatePicker : MonoBehaviour
    {
        public DateTime DateTime { get; set; } = DateTime.Today;
    }
}
