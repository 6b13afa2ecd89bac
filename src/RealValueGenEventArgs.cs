/*
 * Carries the values of one value-generation call. OutValue, Populated and Finished start as the
 * values passed in from native code, and the handler may change any of them, because the
 * dispatcher copies all three back afterwards.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixvotix.SignalLab
{
public class RealValueGenEventArgs : EventArgs
{
    private Double _m_OutValue;
    public Double OutValue
    {
        get	{ return _m_OutValue; }
        set	{ _m_OutValue = value; }
    }
    
    private bool _m_Populated;
    public bool Populated
    {
        get	{ return _m_Populated; }
        set	{ _m_Populated = value; }
    }
    
    private bool _m_Finished;
    public bool Finished
    {
        get	{ return _m_Finished; }
        set	{ _m_Finished = value; }
    }
    
    public RealValueGenEventArgs( Double _a_OutValue, [MarshalAs(UnmanagedType.U1)] bool _a_Populated, [MarshalAs(UnmanagedType.U1)] bool _a_Finished )
    {
        _m_OutValue = _a_OutValue;
        _m_Populated = _a_Populated;
        _m_Finished = _a_Finished;
    }
}

}
