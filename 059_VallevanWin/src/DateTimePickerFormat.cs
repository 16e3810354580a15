/*
 * Enumerates two formats: Long (value 0) and Short (value 1).
 */
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace Vallevan.Win
{
    public enum DateTimePickerFormat
    {
        Long,
        Short
    }
}
