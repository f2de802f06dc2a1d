/*
 * Declares the interface by which label segments report their next draw position, and the
 * FieldType enum that classifies form fields by input, output and linkage.
 */
using System;
using System.Drawing;
using Microsoft.Win32;

using ZenleRex.TaxEngine;

namespace ZenleRex.Graphics
{
    public interface TaxFormLabelSegment
    {
        float NextPosition(TaxFormDrawContext ctx, int x_off, int y_off, Boolean forPrint);
    }
    public enum FieldType
    {
        InputOnly,
        OutputOnly,
        NotSupported,
        DontCare,
        Computed,
        Linked,
        InputSptLinked,
        LinkedOnly
    };
}
