/*
 * Wraps a native real-value generator as a designer-visible component with one OpenWire output pin
 * and a Generate event. Every constructor funnels into _VCL_InitializeDefaults, which loads the
 * native library, optionally opens the native object, then builds the event dispatcher and output
 * pin before the base class initializes. Handlers added to Generate are combined locally and the
 * whole combined delegate is handed to the dispatcher under the "OnGenerate" key. Disposal
 * unregisters the pin and clears that key before the base class releases the handle.
 */
using System;
using System.ComponentModel;
using System.Security;
using Ixvotix.SignalLab.Native;
using SLGenericRealValueGen = Ixvotix.SignalLab.Native.SLGenericRealValueGen;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;
using Ixvotix.Design.SignalLabAdditional;



namespace Ixvotix.SignalLab
{
[Description("User defined generator for Real values.")]
[TypeConverter(typeof(Vcl.VCLCopmonentConverter))]
[ToolboxItem(true)]
[ToolboxBitmap(typeof(GenericRealValueGen))]
[Designer(typeof(LocalComponentDesigner))]
public class GenericRealValueGen :  CommonGen
{
private OpenWire.Proxy.SourcePin __m_VCL_OutputPin;
private RealValueGenEvent __m_VCL_OnGenerate;
private SLGenericRealValueGen._RealValueGenEvent_ __m_VCL_OnGenerateDispatch;

public override void VCL_PopulateFromStorage()
{
   // A zero handle means no native object exists yet, so there is nothing to re-attach the handler
   // to.
   if (Get_Own_Handle() != 0)
    {
// Re-binds the current combined handler, which may be null, to the native "OnGenerate" slot after
// state is reloaded.
__m_VCL_OnGenerateDispatch.CheckReff(Get_Own_Handle (), "OnGenerate" ,__m_VCL_OnGenerate );

    }
   base.VCL_PopulateFromStorage();
}

                [Description("Occurs when a data buffer is received.")]
                public event  RealValueGenEvent Generate
				{
					// The dispatcher always receives the full combined delegate, not just the
					// added one, so native code sees every subscriber.
					add	{ __m_VCL_OnGenerate = (RealValueGenEvent)Delegate.Combine( __m_VCL_OnGenerate, value );
					__m_VCL_OnGenerateDispatch.AddReff(Get_Own_Handle (), "OnGenerate" ,__m_VCL_OnGenerate );
					}
						
					// After the last handler is removed the combined delegate becomes null and
					// that null is passed on to RemoveReff.
					remove { __m_VCL_OnGenerate = (RealValueGenEvent)Delegate.Remove( __m_VCL_OnGenerate, value );
					__m_VCL_OnGenerateDispatch.RemoveReff(Get_Own_Handle (), "OnGenerate" ,__m_VCL_OnGenerate );}
					}
                [Description("The Real(double) output pin of the generator.")]
                [Browsable(true)]
                [Category("OpenWire")]
                [DesignerSerializationVisibility (DesignerSerializationVisibility.Visible)]
                public OpenWire.Proxy.SourcePin OutputPin
                {
                    get { return __m_VCL_OutputPin; }
                    set {
                            // The assigned pin is not stored directly; it is wrapped in a new
                            // SourcePin owned by this component and named "OutputPin".
                            __m_VCL_OutputPin = new OpenWire.Proxy.SourcePin(this,  "OutputPin", value );
                            OpenWire.Proxy.Pin.OWPinRegister(OutputPin);
                        }
                }
                public override void Pump()
                {
                    TSLGenericRealValueGen.Pump(Get_Own_Handle ());
                }

public override void _VCL_RegisterPins()
{
                OpenWire.Proxy.Pin            .OWPinRegister                    (OutputPin)                    ;
base._VCL_RegisterPins();
}

public override void _VCL_UnRegisterPins()
{
                OpenWire.Proxy.Pin            .OWPinDeleted                    (OutputPin)                    ;
base._VCL_UnRegisterPins();
}

public override  void  VCL_DestroyIntStorge()
{
base.VCL_DestroyIntStorge();
}

public override void  MakeVCLInstance(bool FromAddRange )
{
// Nothing is rebuilt while a constructor or another update holds m_InUpdate above zero.
if(m_InUpdate  == 0)
{
_VCL_InitializeDefaults(false , false);
     if(!FromAddRange )
     {
	// Internal storage is kept when the call comes from AddRange.
	VCL_DestroyIntStorge();
     }
}
}

                protected void _VCL_InitializeDefaults (bool FormInitSection,bool  Opened )
                {
// The library is loaded before OpenVcl so that the native type name can be resolved.
TSLGenericRealValueGen ._LoadVCLLibrary_();
                                    if(!Opened)
                    {
                            
    // The third argument is false only outside design mode with an update in progress. For
    // example, if m_InUpdate was 0 before the IContainer constructor ran, it is 1 here, so a
    // non-design instance passes false.
    OpenVcl ("TSLGenericRealValueGen" , FormInitSection , !(!m_FromDesignMode && m_InUpdate!= 0));
}
// The dispatcher and pin are recreated on each call, which replaces whatever MakeVCLInstance
// found.
__m_VCL_OnGenerateDispatch  = new  SLGenericRealValueGen ._RealValueGenEvent_ (this);
__m_VCL_OutputPin  =  new  OpenWire.Proxy.SourcePin (this, "OutputPin"); 
                    OpenWire.Proxy.Pin            .OWPinRegister                    (OutputPin)                    ;
  base._VCL_InitializeDefaults (FormInitSection, true);
                }

public  GenericRealValueGen(IComponent root,bool FormInitSection,bool Unused):base ( root , FormInitSection , false) 
{
bool  bSuccess = false ; 
try
{
 m_InUpdate = m_InUpdate + 1;
	// m_InUpdate is raised for the duration of initialization so that the update-aware check at
	// OpenVcl sees it.
	_VCL_InitializeDefaults (( root  != null) ,true )    		;m_InUpdate = m_InUpdate - 1;bSuccess = true;
}
finally 
{
// If initialization threw, the partly built native object is released at once.
if (!bSuccess) 
base.Dispose (true);
}
}

public  GenericRealValueGen(IComponent root,bool FormInitSection):base ( root , FormInitSection , false) 
{
bool  bSuccess = false ; 
try
{
 m_InUpdate = m_InUpdate + 1;
	_VCL_InitializeDefaults (( root  != null) ,false )    		;m_InUpdate = m_InUpdate - 1;bSuccess = true;
}
finally 
{
if (!bSuccess) 
base.Dispose (true);
}
}

public  GenericRealValueGen(bool FormInitSection):base ( FormInitSection) 
{
bool  bSuccess = false ; 
try
{
_VCL_InitializeDefaults (FormInitSection,false )    		;bSuccess = true;
}
finally 
{
if (!bSuccess) 
base.Dispose (true);
}
}

public  GenericRealValueGen(IContainer container):base ( container) 
{
bool  bSuccess = false ; 
try
{
 m_InUpdate = m_InUpdate + 1;
	_VCL_InitializeDefaults (( container  != null) ,false )    		;m_InUpdate = m_InUpdate - 1;bSuccess = true;
}
finally 
{
if (!bSuccess) 
base.Dispose (true);
}
}

public  GenericRealValueGen(IComponent root):base ( root) 
{
bool  bSuccess = false ; 
try
{
 m_InUpdate = m_InUpdate + 1;
	_VCL_InitializeDefaults (( root  != null) ,false )    		;m_InUpdate = m_InUpdate - 1;bSuccess = true;
}
finally 
{
if (!bSuccess) 
base.Dispose (true);
}
}

/// <summary>
/// Passing true for Opened skips OpenVcl, so this path never opens the native object.
/// </summary>
public  GenericRealValueGen(int Unused):base (100) 
{
bool  bSuccess = false ; 
try
{
_VCL_InitializeDefaults (false,true )    		;bSuccess = true;
}
finally 
{
if (!bSuccess) 
base.Dispose (true);
}
}

public  GenericRealValueGen():base (100) 
{
bool  bSuccess = false ; 
try
{
_VCL_InitializeDefaults (false,false )    		;bSuccess = true;
}
finally 
{
if (!bSuccess) 
base.Dispose (true);
}
}

void ReleaseResources()
{
// Repeated disposal returns here without touching the pin or dispatcher a second time.
if (m_IsDisposed ) 
 return ; 


OpenWire.Proxy.Pin.OWPinDeleted(OutputPin);
__m_VCL_OnGenerateDispatch.ClearReff(Get_Own_Handle (), "OnGenerate" );


IDisposable  disp = __m_VCL_OutputPin as IDisposable;
if ( disp  !=null ) 
{
disp.Dispose ();
}
}
protected override void Dispose (bool disposing)
{
if (disposing)
{
try
{
ReleaseResources();
}
finally
{
// Runs in finally so the base handle is released even when unregistering throws.
base.Dispose (true);
}
}
else
{
base.Dispose (false);
}
}


}

public delegate void ProcessRealValueNotify(object Sender , ProcessRealValueNotifyArgs Args);
public delegate void RealValueGenEvent(object Sender , RealValueGenEventArgs Args);
}
