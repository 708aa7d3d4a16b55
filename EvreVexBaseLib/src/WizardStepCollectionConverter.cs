/*
 * Shows a wizard step collection as a short count summary in design-time property displays.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace EvreVex.BaseLib
{
    class WizardStepCollectionConverter : TypeConverter
    {

        public override object ConvertTo(ITypeDescriptorContext context,CultureInfo culture,object value,Type destinationType)
        {
            // The value must be a WizardStepCollection and only its count is used, so zero reads
            // "Empty", one reads "1 step" and three read "3 steps".
            WizardStepCollection wsc = (WizardStepCollection)value;
            if (0 == wsc.Count) return "Empty";
            if (1 == wsc.Count) return "1 step";
            return wsc.Count + " steps";
        }
    }
}
