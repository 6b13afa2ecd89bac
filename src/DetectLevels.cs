/*
 * Wraps the native TSLDetectLevels object as a designer component with one real-valued input pin,
 * a list of boolean output pins and a Levels collection. Every constructor funnels into
 * _VCL_InitializeDefaults. That method loads the native library, opens the native object unless
 * told it is already open, then builds and registers fresh pin objects and a new Levels collection
 * before handing on to the base. Pins are registered again by _VCL_RegisterPins, and deleted by
 * _VCL_UnRegisterPins and on disposal. Disposal deletes the pins before disposing them and the
 * Levels collection, and finishes with the base Dispose even if that cleanup throws.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using Vcl;
using Vcl.Collections;
using OpenWire.Proxy;

namespace Ixvotix.SignalLab
{
    [ToolboxBitmap( typeof( Ixvotix.SignalLab.DetectLevels ) ), Designer( typeof( Ixvotix.Design.SignalLabAdditional.LocalComponentDesigner ) )]
    [TypeConverter( typeof( Vcl.VCLCopmonentConverter ) ), ToolboxItem( true ), Description( @"Detects levels in the input signal." )]
    public class DetectLevels : Vcl.VclComponent
    {
        #region Design properties
        private SinkPin __m_VCL_InputPin;
        [Browsable( true ), Category( "OpenWire" ), Description( @"The Real(double) Input Pin of the filter." )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public SinkPin InputPin
        {
            get { return __m_VCL_InputPin; }
            set 
            { 
                // The assigned pin is not stored itself: a new SinkPin is built from it, bound to
                // this component under the name InputPin, and that new object is the one passed to
                // OWPinRegister.
                __m_VCL_InputPin = new SinkPin( this, "InputPin", value );
                OpenWire.Proxy.Pin.OWPinRegister( InputPin ); 
            }
        }

        private PinList __m_VCL_OutputPins;
        [Browsable( true ), Category( "OpenWire" ), Description( @"Pin list of boolean output pins associated with the detected levels." )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public PinList OutputPins
        {
            get { return __m_VCL_OutputPins; }
            set 
            { 
                // As with InputPin, a new PinList is built around the assigned value, and the new
                // list is what gets registered.
                __m_VCL_OutputPins = new PinList( this, "OutputPins", value );
                OpenWire.Proxy.Pin.OWPinRegister( OutputPins ); 
            }
        }

        private LevelValues __m_VCL_Levels;
        [Browsable( true ), Description( @"Collection of levels to be detected." )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        public LevelValues Levels
        {
            get { return __m_VCL_Levels; }
            set 
            { 
                // The old collection goes to Remove_VCL_Child before it is replaced, and the new
                // LevelValues is built from the assigned value; no pin registration happens here.
                Remove_VCL_Child( __m_VCL_Levels );
                __m_VCL_Levels = new LevelValues( this, "Levels", value );
            }
        }
        #endregion
        
        #region Pins
        public override void _VCL_RegisterPins()
        {
            OpenWire.Proxy.Pin.OWPinRegister( InputPin );
            OpenWire.Proxy.Pin.OWPinRegister( OutputPins );
            base._VCL_RegisterPins();
        }

        public override void _VCL_UnRegisterPins()
        {
            OpenWire.Proxy.Pin.OWPinDeleted( InputPin );
            OpenWire.Proxy.Pin.OWPinDeleted( OutputPins );
            base._VCL_UnRegisterPins();
        }
        #endregion

        #region Storage
        #endregion
        
        public override void VCL_DestroyIntStorge()
        {
            // Levels, created by _VCL_InitializeDefaults, releases its own temporary storage
            // first, and then the base releases the component's.
            __m_VCL_Levels.VCL_DestroyIntStorge();
            
            base.VCL_DestroyIntStorge();
        }
    
        public override void MakeVCLInstance( [MarshalAs(UnmanagedType.U1)] System.Boolean FromAddRange )
        {
            // Does nothing while m_InUpdate is nonzero, as it is inside most constructors.
            // Otherwise it reopens the native object and rebuilds the pins and Levels; unless
            // called from AddRange, any buffered storage is then dropped.
            if( m_InUpdate == 0 )
            {
                _VCL_InitializeDefaults( false, false );
                if( !FromAddRange )
                {
                    VCL_DestroyIntStorge();
                }
            }
        }

        
        protected void _VCL_InitializeDefaults( [MarshalAs(UnmanagedType.U1)] bool FormInitSection, [MarshalAs(UnmanagedType.U1)] bool Opened )
        {
            // The library is loaded on every call, including when Opened is true and no OpenVcl
            // follows.
            Native.TSLDetectLevels._LoadVCLLibrary_( );

            if( !Opened )
                    OpenVcl( "TSLDetectLevels", FormInitSection, !( !m_FromDesignMode && ( m_InUpdate != 0 ) ) );
            // Pins are recreated and registered on every call, so a later call replaces the pin
            // objects built by an earlier one.
            __m_VCL_InputPin = new SinkPin( this, "InputPin" );
            OpenWire.Proxy.Pin.OWPinRegister( InputPin );
            __m_VCL_OutputPins = new PinList( this, "OutputPins" );
            OpenWire.Proxy.Pin.OWPinRegister( OutputPins );
            Remove_VCL_Child( __m_VCL_Levels );
            __m_VCL_Levels = new LevelValues( this, "Levels" );

            // The base always receives Opened as true, because the native object has been opened
            // by now, either above or by the caller.
            base._VCL_InitializeDefaults( FormInitSection, true );
        }
        
        /// <summary>
        /// bSuccess turns true only after initialization completes, so a throw disposes the
        /// half-built component in finally. Opened is passed as true here.
        /// </summary>
        public  DetectLevels(IComponent root, [MarshalAs(UnmanagedType.U1)] bool  FormInitSection, [MarshalAs(UnmanagedType.U1)] bool Unused) : base( root, FormInitSection, false )
        {
        	bool bSuccess = false;
        	try
        	{
        		// Raising m_InUpdate around initialization makes OpenVcl get false as its last
        		// argument outside design mode, and makes MakeVCLInstance a no-op meanwhile.
        		m_InUpdate ++;
        		_VCL_InitializeDefaults( root != null, true );
        		m_InUpdate --;
                bSuccess = true;
        	}
        	finally
        	{
        		if(  !bSuccess )
        		    base.Dispose( true );
        	}
        }

        /// <summary>
        /// The FormInitSection argument reaches only the base constructor; initialization receives
        /// root != null instead, and Opened false makes it call OpenVcl.
        /// </summary>
        public  DetectLevels(IComponent root, [MarshalAs(UnmanagedType.U1)] bool  FormInitSection) : base( root, FormInitSection, false )
        {
        	bool bSuccess = false;
        	try
        	{
        		m_InUpdate ++;
        		_VCL_InitializeDefaults( root != null, false );
        		m_InUpdate --;
                bSuccess = true;
        	}
        	finally
        	{
        		if(  !bSuccess )
        		    base.Dispose( true );
        	}
        }

        /// <summary>
        /// Unlike the root and container forms, this one leaves m_InUpdate unchanged and passes its
        /// own FormInitSection through.
        /// </summary>
        public  DetectLevels([MarshalAs(UnmanagedType.U1)] bool  FormInitSection) : base( FormInitSection )
        {
        	bool bSuccess = false;
        	try
        	{
        		_VCL_InitializeDefaults( FormInitSection, false );
                bSuccess = true;
        	}
        	finally
        	{
        		if(  !bSuccess )
        		    base.Dispose( true );
        	}
        }

        /// <summary>
        /// The FormInitSection given to initialization is true only when a container is supplied.
        /// </summary>
        public  DetectLevels(IContainer  container) : base( container )
        {
        	bool bSuccess = false;
        	try
        	{
        		m_InUpdate ++;
        		_VCL_InitializeDefaults( container != null, false );
        		m_InUpdate --;
                bSuccess = true;
        	}
        	finally
        	{
        		if(  !bSuccess )
        		    base.Dispose( true );
        	}
        }

        public  DetectLevels(IComponent root) : base( root )
        {
        	bool bSuccess = false;
        	try
        	{
        		m_InUpdate ++;
        		_VCL_InitializeDefaults( root != null, false );
        		m_InUpdate --;
                bSuccess = true;
        	}
        	finally
        	{
        		if(  !bSuccess )
        		    base.Dispose( true );
        	}
        }

        /// <summary>
        /// Opened true skips OpenVcl, so the native object is treated as already open; the int
        /// argument is ignored.
        /// </summary>
        public  DetectLevels(int Unused) : base( 100 )
        {
        	bool bSuccess = false;
        	try
        	{
            _VCL_InitializeDefaults( false, true );
        		bSuccess = true;
        	}
        	finally
        	{
        		if(  !bSuccess )
        		    base.Dispose( true );
        	}
        }

        /// <summary>
        /// Opens the native object with FormInitSection false and without the m_InUpdate bracket.
        /// </summary>
        public  DetectLevels() : base( 100 )
        {
        	bool bSuccess = false;
        	try
        	{
            _VCL_InitializeDefaults( false, false );
        		bSuccess = true;
        	}
        	finally
        	{
        		if(  !bSuccess )
        		    base.Dispose( true );
        	}
        }

        
        private void __Internal_destroy_all_objects()
        {
            // Skips all cleanup if m_IsDisposed is already set.
            if( m_IsDisposed )
                return;
                
                // Pins are passed to OWPinDeleted before they are disposed, and each field is
                // disposed only if its object implements IDisposable.
                OpenWire.Proxy.Pin.OWPinDeleted( InputPin );
                OpenWire.Proxy.Pin.OWPinDeleted( OutputPins );
                IDisposable disp;
                if( ( disp = __m_VCL_InputPin as IDisposable ) != null )
                   disp.Dispose();
                if( ( disp = __m_VCL_OutputPins as IDisposable ) != null )
                   disp.Dispose();
                if( ( disp = __m_VCL_Levels as IDisposable ) != null )
                   disp.Dispose();
        }

        
        protected override void Dispose( bool Disposing)
        {
            // The try/finally makes base.Dispose(true) run even when cleanup throws; with
            // Disposing false, cleanup is skipped and only the base runs.
            if( Disposing )
            {
                try
                {
                    __Internal_destroy_all_objects();
                }
                finally
                {
                    base.Dispose( true);
                }
            }
            else 
                base.Dispose( false);
        }
    }
}
