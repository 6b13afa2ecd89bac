/*
 * Carries the values of one ProcessData call. InValue is read-only, while OutValue and
 * SendOutputData start as the native values, and whatever the handler leaves in them is copied
 * back by the dispatcher.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixvotix.SignalLab
{
public class ProcessRealValueNotifyArgs : EventArgs
{
    private Double _m_InValue;
    public Double InValue
    {
        get	{ return _m_InValue; }
    }
    
    private Double _m_OutValue;
    public Double OutValue
    {
        get	{ return _m_OutValue; }
        set	{ _m_OutValue = value; }
    }
    
    private bool _m_SendOutputData;
    public bool SendOutputData
    {
        get	{ return _m_SendOutputData; }
        set	{ _m_SendOutputData = value; }
    }
    
    public ProcessRealValueNotifyArgs( Double _a_InValue, Double _a_OutValue, [MarshalAs(UnmanagedType.U1)] bool _a_SendOutputData )
    {
        _m_InValue = _a_InValue;
        _m_OutValue = _a_OutValue;
        _m_SendOutputData = _a_SendOutputData;
    }
}

}
