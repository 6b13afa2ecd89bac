/*
 * Wraps the native TSLGenericRealValue object as a component with a real input pin, a real output
 * pin, a SynchronizeType setting, a Value and a ProcessData event. SynchronizeType and Value go
 * through temporary storage while it exists, and through the native handle otherwise.
 * VCL_PopulateStorage fills that storage from the native object; VCL_PopulateFromStorage writes it
 * back and drops it. ProcessData handlers are combined here and handed to a
 * _ProcessRealValueNotify_ dispatcher, which native code calls and which is rebound to the handle
 * whenever storage is applied.
 */
using System;
using System.Collections.Generic;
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
    [ToolboxBitmap( typeof( Ixvotix.SignalLab.GenericRealValue ) ), Designer( typeof( Ixvotix.Design.SignalLabAdditional.LocalComponentDesigner ) )]
    [TypeConverter( typeof( Vcl.VCLCopmonentConverter ) ), ToolboxItem( true ), Description( @"User defined filter for Real values." )]
    public partial class GenericRealValue : Vcl.VclComponent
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
                // A new SinkPin is built from the assigned one, bound under the name InputPin, and
                // registered in place of the old field value.
                __m_VCL_InputPin = new SinkPin( this, "InputPin", value );
                OpenWire.Proxy.Pin.OWPinRegister( InputPin ); 
            }
        }

        private SourcePin __m_VCL_OutputPin;
        [Browsable( true ), Category( "OpenWire" ), Description( @"The Real(double) data output pin of the filter." )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public SourcePin OutputPin
        {
            get { return __m_VCL_OutputPin; }
            set 
            { 
                // A new SourcePin is built around the assigned value, and that new pin is the one
                // registered.
                __m_VCL_OutputPin = new SourcePin( this, "OutputPin", value );
                OpenWire.Proxy.Pin.OWPinRegister( OutputPin ); 
            }
        }

        /// <summary>
        /// With no handle, the value goes to temporary storage and is applied in
        /// VCL_PopulateFromStorage. With a handle, it is written natively as an int.
        /// </summary>
        [Browsable( true ), Description( @"Type of thread buffer synchronization." )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        [Editor(typeof(Ixvotix.Design.SignalLabAdditional.LocalPropertyEditor),typeof(UITypeEditor))]
        [DefaultValue(Ixvotix.SignalLab.SynchronizeType.None)]
        public Ixvotix.SignalLab.SynchronizeType SynchronizeType
        { 
            get
            { 
                // Storage takes priority over the handle whenever it exists, so a value set before
                // the handle opened is what is read back until VCL_PopulateFromStorage clears the
                // storage.
                if( __VCL_TMP_Storage__ != null )
                     return __VCL_TMP_Storage__.SynchronizeType.Get();
                else if( Get_Own_Handle() != 0)
                    return (Ixvotix.SignalLab.SynchronizeType)Vcl.Native.Access.VCL_GetIntegerProperty( Get_VCL_Handle(), "SynchronizeType" );
                else
                    return Ixvotix.SignalLab.SynchronizeType.None;
            }
            set	
            { 
                // Storage is created only when there is no handle. For example, a value set before
                // the native object opens is buffered, while one set after VCL_PopulateFromStorage
                // has cleared the storage goes through VCL_SetIntegerProperty.
                if( ( Get_Own_Handle() == 0 ) && ( __VCL_TMP_Storage__ == null ) )
                    __VCL_TMP_Storage__ = new __T_VCL_TMP_STORAGE__(); 
                    
                if( __VCL_TMP_Storage__ != null )
                    __VCL_TMP_Storage__.SynchronizeType.Set( value );
                else
                    Vcl.Native.Access.VCL_SetIntegerProperty( Get_VCL_Handle(), "SynchronizeType",  (int)value  );
            }
        }

        [Browsable( false ), Description( @"Assigns new value to the output of the component." )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public System.Double Value
        { 
            get
            { 
                // Same storage-first order as SynchronizeType, but the native read uses
                // TSLGenericRealValue.GetValue and the fallback is 0.
                if( __VCL_TMP_Storage__ != null )
                     return __VCL_TMP_Storage__.Value.Get();
                else if( Get_Own_Handle() != 0)
                    return Native.TSLGenericRealValue.GetValue( Get_Own_Handle() );
                else
                    return 0;
            }
            set
            { 
                // A Value written before a handle exists lands in storage and is read back from
                // there until the storage is dropped.
                if( ( Get_Own_Handle() == 0 ) && ( __VCL_TMP_Storage__ == null ) )
                    __VCL_TMP_Storage__ = new __T_VCL_TMP_STORAGE__(); 
                    
                if( __VCL_TMP_Storage__ != null )
                    __VCL_TMP_Storage__.Value.Set( value );
                else
                    Native.TSLGenericRealValue.SetValue( Get_Own_Handle(), value ); 
            }
        }
        #endregion
        
        
        #region Methods
        public void SetValue( System.Double AValue )
        {
            // Unlike the Value setter, this writes straight to the native object with the current
            // handle and never goes through temporary storage.
            Native.TSLGenericRealValue.SetValue( Get_Own_Handle(), AValue ); 
        }
        #endregion
        #region Events
        /// <summary>
        /// Holds the combined handler list; the dispatcher is always given the whole combination,
        /// never single handlers.
        /// </summary>
        private Ixvotix.SignalLab.ProcessRealValueNotify __m_VCL_OnProcessData;
        private Ixvotix.SignalLab.Native.SLGenericRealValue._ProcessRealValueNotify_ __m_VCL_OnProcessDataDispatch;

        [Description( @"Occurs when a data buffer is received." )]
        public event Ixvotix.SignalLab.ProcessRealValueNotify ProcessData
        {
            add
            {
                // Each added handler replaces the dispatcher's callback with the new combination
                // and links the native OnProcessData event to the current handle.
                __m_VCL_OnProcessData = (Ixvotix.SignalLab.ProcessRealValueNotify) Delegate.Combine( __m_VCL_OnProcessData, value);
                __m_VCL_OnProcessDataDispatch.AddReff( Get_Own_Handle(), "OnProcessData", __m_VCL_OnProcessData );
            }
            remove
            {
                // The remaining combination is handed back; when the last handler is removed it is
                // null, and RemoveReff then clears the native link.
                __m_VCL_OnProcessData = (Ixvotix.SignalLab.ProcessRealValueNotify) Delegate.Remove( __m_VCL_OnProcessData, value);
                __m_VCL_OnProcessDataDispatch.RemoveReff( Get_Own_Handle(), "OnProcessData", __m_VCL_OnProcessData );
            }
        }
        #endregion

        #region Pins
        public override void _VCL_RegisterPins()
        {
            OpenWire.Proxy.Pin.OWPinRegister( InputPin );
            OpenWire.Proxy.Pin.OWPinRegister( OutputPin );
            base._VCL_RegisterPins();
        }

        public override void _VCL_UnRegisterPins()
        {
            OpenWire.Proxy.Pin.OWPinDeleted( InputPin );
            OpenWire.Proxy.Pin.OWPinDeleted( OutputPin );
            base._VCL_UnRegisterPins();
        }
        #endregion

        #region Storage
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Get_Has_Storage()
        {
            // True while values are buffered: from the first write made without a handle, or from
            // VCL_PopulateStorage, until VCL_PopulateFromStorage or VCL_DestroyIntStorge.
            return __VCL_TMP_Storage__ != null;
        }
        #endregion
        
        
        public override void VCL_PopulateStorage( [MarshalAs(UnmanagedType.U1)] bool InvalidateHandle )
        {
            // Existing storage is kept as it is, so a second call does not overwrite buffered
            // values with native ones.
            if( __VCL_TMP_Storage__ == null )
            {
                var LStorage = new __T_VCL_TMP_STORAGE__();
                if( Get_Own_Handle() != 0 )
                {
                    // This read reaches the native object because the field is still null;
                    // LStorage is assigned to the field only afterwards for that reason. Value is
                    // not copied.
                    LStorage.SynchronizeType.Set( SynchronizeType );
                }
                __VCL_TMP_Storage__ = LStorage;
            }
            base.VCL_PopulateStorage( InvalidateHandle );

        }

        public override void VCL_PopulateFromStorage()
        {
         // Without a handle nothing is applied, the storage stays for a later call, and only the
         // base runs.
         if( Get_Own_Handle() != 0 )
         {
                    if( __VCL_TMP_Storage__ != null )
                    {
                        var LStorage = __VCL_TMP_Storage__;
                        // The field is cleared before applying, so the SynchronizeType setter
                        // below sees no storage and writes through VCL_SetIntegerProperty instead
                        // of back into storage.
                        __VCL_TMP_Storage__ = null;
                        // Only an assigned SynchronizeType is applied; the buffered Value is not
                        // written back and is released with the storage.
                        if(LStorage.SynchronizeType.IsAssigned() )
                            SynchronizeType = LStorage.SynchronizeType.Get();
                        IDisposable disp;
                        if( ( disp = LStorage as IDisposable ) != null )
                            disp.Dispose();
                    }
                    // Rebinds the current handler list to the handle each time storage is applied
                    // with a handle present.
                    __m_VCL_OnProcessDataDispatch.CheckReff( Get_Own_Handle(), "OnProcessData", __m_VCL_OnProcessData );
                
         }
         
          base.VCL_PopulateFromStorage();
        }

        public override void VCL_DestroyIntStorge()
        {
            // Buffered values are discarded without being applied.
            if( __VCL_TMP_Storage__ != null )
            {
                IDisposable disp;
                if( ( disp = __VCL_TMP_Storage__ as IDisposable ) != null )
                    disp.Dispose();
                __VCL_TMP_Storage__ = null;
            }
            
            base.VCL_DestroyIntStorge();
        }
    
        public override void MakeVCLInstance( [MarshalAs(UnmanagedType.U1)] System.Boolean FromAddRange )
        {
            // Ignored while m_InUpdate is nonzero. Otherwise it reopens the native object and
            // rebuilds the dispatcher and pins; unless FromAddRange is set, buffered values are
            // discarded unapplied.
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
            Native.TSLGenericRealValue._LoadVCLLibrary_( );

            if( !Opened )
                    OpenVcl( "TSLGenericRealValue", FormInitSection, !( !m_FromDesignMode && ( m_InUpdate != 0 ) ) );
            // The dispatcher is recreated on every call and starts with no callback. The handler
            // list in __m_VCL_OnProcessData is kept and is rebound by CheckReff in
            // VCL_PopulateFromStorage.
            __m_VCL_OnProcessDataDispatch = new Ixvotix.SignalLab.Native.SLGenericRealValue._ProcessRealValueNotify_(this);
            __m_VCL_InputPin = new SinkPin( this, "InputPin" );
            OpenWire.Proxy.Pin.OWPinRegister( InputPin );
            __m_VCL_OutputPin = new SourcePin( this, "OutputPin" );
            OpenWire.Proxy.Pin.OWPinRegister( OutputPin );

            base._VCL_InitializeDefaults( FormInitSection, true );
        }
        
        /// <summary>
        /// bSuccess turns true only after initialization completes, so a throw disposes the
        /// half-built component in finally. Opened is passed as true here.
        /// </summary>
        public  GenericRealValue(IComponent root, [MarshalAs(UnmanagedType.U1)] bool  FormInitSection, [MarshalAs(UnmanagedType.U1)] bool Unused) : base( root, FormInitSection, false )
        {
        	bool bSuccess = false;
        	try
        	{
        		// The m_InUpdate bracket makes MakeVCLInstance a no-op during initialization and
        		// gives OpenVcl false as its last argument outside design mode.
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
        /// The FormInitSection argument goes only to the base constructor; initialization uses root
        /// != null, and Opened false makes it call OpenVcl.
        /// </summary>
        public  GenericRealValue(IComponent root, [MarshalAs(UnmanagedType.U1)] bool  FormInitSection) : base( root, FormInitSection, false )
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
        /// No m_InUpdate bracket here, and FormInitSection is passed through unchanged.
        /// </summary>
        public  GenericRealValue([MarshalAs(UnmanagedType.U1)] bool  FormInitSection) : base( FormInitSection )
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
        /// Initialization gets FormInitSection true only when a container is supplied.
        /// </summary>
        public  GenericRealValue(IContainer  container) : base( container )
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

        public  GenericRealValue(IComponent root) : base( root )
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
        /// Opened true skips OpenVcl; the int argument is ignored.
        /// </summary>
        public  GenericRealValue(int Unused) : base( 100 )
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
        /// Opens the native object with FormInitSection false and no m_InUpdate bracket.
        /// </summary>
        public  GenericRealValue() : base( 100 )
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
            // Skips all cleanup once m_IsDisposed is set.
            if( m_IsDisposed )
                return;
                
                // Buffered values are released without being applied to the native object.
                if( __VCL_TMP_Storage__ != null )
                {
                    IDisposable storageDisp;
                    if( ( storageDisp = __VCL_TMP_Storage__ as IDisposable ) != null )
                        storageDisp.Dispose();
                }
                OpenWire.Proxy.Pin.OWPinDeleted( InputPin );
                OpenWire.Proxy.Pin.OWPinDeleted( OutputPin );
                // The native event link for the current handle is cleared before the pins are
                // disposed.
                __m_VCL_OnProcessDataDispatch.ClearReff( Get_Own_Handle(), "OnProcessData" );
                IDisposable disp;
                if( ( disp = __m_VCL_InputPin as IDisposable ) != null )
                   disp.Dispose();
                if( ( disp = __m_VCL_OutputPin as IDisposable ) != null )
                   disp.Dispose();
        }

        
        protected override void Dispose( bool Disposing)
        {
            // base.Dispose(true) sits in finally so it runs even if cleanup throws; with Disposing
            // false, only the base runs.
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
