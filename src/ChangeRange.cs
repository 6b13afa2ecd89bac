/*
 * Keeps the Max and Min settings of a range-changing signal component, whether or not the
 * component has a handle yet. Each property getter and setter picks one of three places: a private
 * buffer object when one exists, otherwise the handle through calls that pass the property by
 * name, otherwise a default of 0 (getter) or a newly created buffer (setter). VCL_PopulateStorage
 * copies the handle's values into a buffer, and VCL_PopulateFromStorage writes buffered values
 * back to the handle. The constructors, MakeVCLInstance and _VCL_InitializeDefaults open the
 * component and create and register its two pins.
 */
using System;

namespace Ixvotix.SignalLab
{

[System.ComponentModel.Description( "Changes the output range of the signal." )]
[System.ComponentModel.Designer( typeof( Ixvotix.Design.SignalLabAdditional.LocalComponentDesigner ))]
[System.ComponentModel.ToolboxItem( true )]
[System.Drawing.ToolboxBitmap( typeof( ChangeRange ))]
[System.ComponentModel.TypeConverter( typeof( Vcl.VCLCopmonentConverter ))]
public class ChangeRange : Vcl.VclComponent
{
	/// <summary>
	/// True exactly while a buffer object is held, whether or not any value in it was ever
	/// assigned.
	/// </summary>
	public override bool Get_Has_Storage()
	{
		return Object.ReferenceEquals( __VCL_TMP_Storage__, null ) == false;
	}

	/// <summary>
	/// Creates a buffer only when none exists, so an existing buffer and its pending values are
	/// kept as they are.
	/// </summary>
	public override void VCL_PopulateStorage( bool InvalidateHandle )
	{
		if( Object.ReferenceEquals( __VCL_TMP_Storage__, null ))
		{
			__T_VCL_TMP_STORAGE__ aStorage = new __T_VCL_TMP_STORAGE__();
			// Max and Min are read while the field is still null, so their getters take the handle
			// path instead of reading the empty buffer. With a handle of 0 the new buffer starts
			// with nothing assigned.
			if( Get_Own_Handle() != 0 )
			{
				aStorage.Max.Set( Max );
				aStorage.Min.Set( Min );
			}

			__VCL_TMP_Storage__ = aStorage;
		}
		base.VCL_PopulateStorage( InvalidateHandle );
	}

	public override void VCL_PopulateFromStorage()
	{
		// Does nothing unless there are both a handle and a buffer, so buffered values stay
		// pending while the handle is still 0.
		if( Get_Own_Handle() != 0 && __VCL_TMP_Storage__ != null )
		{
			__T_VCL_TMP_STORAGE__ aStorage = __VCL_TMP_Storage__;
			// The field is cleared before the assignments below. The Max and Min setters then see
			// a handle and no buffer, so they write to the handle instead of back into the buffer.
			__VCL_TMP_Storage__ = null;
			// Only entries that report IsAssigned are written, so a value never set while buffered
			// leaves the handle's value unchanged.
			if( aStorage.Max.IsAssigned() )
				Max = aStorage.Max.Get();

			if( aStorage.Min.IsAssigned() )
				Min = aStorage.Min.Get();

			(aStorage as System.IDisposable)?.Dispose();;
		}
		base.VCL_PopulateFromStorage();
	}

	/// <summary>
	/// Setting this wraps the given value in a new SinkPin named InputPin and registers that
	/// wrapper. The getter returns the wrapper, not the value that was passed in.
	/// </summary>
	[System.ComponentModel.Category( "OpenWire" )]
	[System.ComponentModel.Browsable( true )]
	[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Visible )]
	[System.ComponentModel.Description( "The Real(double) ranged Input Pin of the filter." )]
	public OpenWire.Proxy.SinkPin InputPin
	{
		get
		{
			return __m_VCL_InputPin;
		}
		set
		{
			__m_VCL_InputPin = new OpenWire.Proxy.SinkPin(this, "InputPin", value);
			OpenWire.Proxy.Pin.OWPinRegister(InputPin);
		}	
	}
	OpenWire.Proxy.SinkPin __m_VCL_InputPin;

	/// <summary>
	/// Works like InputPin, with a SourcePin named OutputPin.
	/// </summary>
	[System.ComponentModel.Category( "OpenWire" )]
	[System.ComponentModel.Browsable( true )]
	[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Visible )]
	[System.ComponentModel.Description( "The Real(double) ranged Output Pin of the filter." )]
	public OpenWire.Proxy.SourcePin OutputPin
	{
		get
		{
			return __m_VCL_OutputPin;
		}
		set
		{
			__m_VCL_OutputPin = new OpenWire.Proxy.SourcePin(this, "OutputPin", value);
			OpenWire.Proxy.Pin.OWPinRegister(OutputPin);
		}	
	}
	OpenWire.Proxy.SourcePin __m_VCL_OutputPin;

	[System.ComponentModel.Browsable( true )]
	[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Visible )]
	[System.ComponentModel.Description( "Specifies the desired maximal value of the output range." )]
	[System.ComponentModel.Editor( typeof( Ixvotix.Design.SignalLabAdditional.LocalPropertyEditor ), typeof( System.Drawing.Design.UITypeEditor ))]
	public double Max
	{
		// Example: after Max = 5 with no handle, the buffer answers 5. With no buffer but a
		// handle, the value is read by name. With neither, the result is 0.
		get
		{
			double RetValue;
			if( Object.ReferenceEquals( __VCL_TMP_Storage__, null ) == false )
				RetValue = __VCL_TMP_Storage__.Max.Get();

			else if( Get_Own_Handle() != 0 )
				RetValue = Vcl.Native.Access.VCL_GetDoubleProperty(  Get_VCL_Handle(), "Max" );

			else
				RetValue = 0;

			return RetValue;
		}
		set
		{
			// With no handle and no buffer, a buffer is created and keeps the value until
			// VCL_PopulateFromStorage. If a buffer exists, the value goes into it even when a
			// handle exists; the handle is written only when there is a handle and no buffer.
			if( Get_Own_Handle() == 0 && Object.ReferenceEquals( __VCL_TMP_Storage__, null ))
				__VCL_TMP_Storage__ = new __T_VCL_TMP_STORAGE__();

			if( Object.ReferenceEquals( __VCL_TMP_Storage__, null ) == false )
				__VCL_TMP_Storage__.Max.Set( value );

			else
				Vcl.Native.Access.VCL_SetDoubleProperty(  Get_VCL_Handle(), "Max", value );

		}
	}

	[System.ComponentModel.Browsable( true )]
	[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Visible )]
	[System.ComponentModel.Description( "Specifies the desired minimal value of the output range." )]
	[System.ComponentModel.Editor( typeof( Ixvotix.Design.SignalLabAdditional.LocalPropertyEditor ), typeof( System.Drawing.Design.UITypeEditor ))]
	public double Min
	{
		// Makes the same three-way choice as Max, using the name Min.
		get
		{
			double RetValue;
			if( Object.ReferenceEquals( __VCL_TMP_Storage__, null ) == false )
				RetValue = __VCL_TMP_Storage__.Min.Get();

			else if( Get_Own_Handle() != 0 )
				RetValue = Vcl.Native.Access.VCL_GetDoubleProperty(  Get_VCL_Handle(), "Min" );

			else
				RetValue = 0;

			return RetValue;
		}
		set
		{
			if( Get_Own_Handle() == 0 && Object.ReferenceEquals( __VCL_TMP_Storage__, null ))
				__VCL_TMP_Storage__ = new __T_VCL_TMP_STORAGE__();

			if( Object.ReferenceEquals( __VCL_TMP_Storage__, null ) == false )
				__VCL_TMP_Storage__.Min.Set( value );

			else
				Vcl.Native.Access.VCL_SetDoubleProperty(  Get_VCL_Handle(), "Min", value );

		}
	}

	[System.ComponentModel.Browsable( false )]
	[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Visible )]
	public override Vcl.VclBinaryData InternalData
	{
		get
		{
			return fBinaryData;
		}
		// A null value is stored as given; a non-null one is told that this component is its
		// owner.
		set
		{
			fBinaryData = value;
			if(( fBinaryData != null ))
				fBinaryData.SetOwner( this );

		}
	}

	/// <summary>
	/// Both pins are registered before the base registration runs; _VCL_UnRegisterPins mirrors
	/// this, calling OWPinDeleted in the same order.
	/// </summary>
	public override void _VCL_RegisterPins()
	{
		OpenWire.Proxy.Pin.OWPinRegister(InputPin);
		OpenWire.Proxy.Pin.OWPinRegister(OutputPin);
		base._VCL_RegisterPins();
	}

	public override void _VCL_UnRegisterPins()
	{
		OpenWire.Proxy.Pin.OWPinDeleted(InputPin);
		OpenWire.Proxy.Pin.OWPinDeleted(OutputPin);
		base._VCL_UnRegisterPins();
	}

	/// <summary>
	/// Drops the buffer without writing its values to the handle, so any pending Max and Min are
	/// lost.
	/// </summary>
	public override void VCL_DestroyIntStorge()
	{
		if( Object.ReferenceEquals( __VCL_TMP_Storage__, null ) == false )
		{
			(__VCL_TMP_Storage__ as System.IDisposable)?.Dispose();;
			__VCL_TMP_Storage__ = null;
		}
		base.VCL_DestroyIntStorge();
	}

	public override void MakeVCLInstance( bool FromAddRange )
	{
		// Does nothing while m_InUpdate is nonzero. Otherwise it re-runs initialization and,
		// unless FromAddRange is true, discards buffered values instead of applying them.
		if( m_InUpdate == 0 )
		{
			_VCL_InitializeDefaults( false, false );
			if ( FromAddRange == false )
				VCL_DestroyIntStorge();

		}
	}

	protected void _VCL_InitializeDefaults( bool FormInitSection, bool Opened )
	{
		Ixvotix.SignalLab.Native.TSLChangeRange._LoadVCLLibrary_();

		// Opened true skips OpenVcl. The last argument is false only outside design mode while
		// m_InUpdate is nonzero. Example: m_FromDesignMode false with m_InUpdate 1 gives false;
		// m_InUpdate 0 gives true.
		if( Opened == false )
			OpenVcl( "TSLChangeRange", FormInitSection, !(( m_FromDesignMode == false ) && ( m_InUpdate != 0 )));

		// Each call makes new pin objects and stores them in the fields in place of any earlier
		// ones.
		__m_VCL_InputPin = new OpenWire.Proxy.SinkPin(this, "InputPin");
		OpenWire.Proxy.Pin.OWPinRegister(InputPin);
		__m_VCL_OutputPin = new OpenWire.Proxy.SourcePin(this, "OutputPin");
		OpenWire.Proxy.Pin.OWPinRegister(OutputPin);
		// The base always receives Opened true, because any opening needed was done above.
		base._VCL_InitializeDefaults( FormInitSection, true );
	}

	/// <summary>
	/// Opened is true here, so OpenVcl is not called. If an exception occurs, bSuccess stays false
	/// and base.Dispose(true) runs directly, bypassing this class's __Destroy.
	/// </summary>
	public ChangeRange( System.ComponentModel.IComponent root, bool FormInitSection, bool Unused ) : base( root, FormInitSection, false )
	{
		bool bSuccess = false;
		try
		{
			++m_InUpdate;
			_VCL_InitializeDefaults( ( root != null ), true );
			-- m_InUpdate;
			bSuccess = true;
		}
		finally
		{
			if( bSuccess == false )
				base.Dispose( true );

		}
	}

	/// <summary>
	/// Opened is false, so OpenVcl runs while m_InUpdate is 1. Outside design mode its last
	/// argument is therefore false.
	/// </summary>
	public ChangeRange( System.ComponentModel.IComponent root, bool FormInitSection ) : base( root, FormInitSection, false )
	{
		bool bSuccess = false;
		try
		{
			++m_InUpdate;
			_VCL_InitializeDefaults( ( root != null ), false );
			-- m_InUpdate;
			bSuccess = true;
		}
		finally
		{
			if( bSuccess == false )
				base.Dispose( true );

		}
	}

	/// <summary>
	/// m_InUpdate is not raised here, so OpenVcl gets true as its last argument.
	/// </summary>
	public ChangeRange( bool FormInitSection ) : base( FormInitSection )
	{
		bool bSuccess = false;
		try
		{
			_VCL_InitializeDefaults( FormInitSection, false );
			bSuccess = true;
		}
		finally
		{
			if( bSuccess == false )
				base.Dispose( true );

		}
	}

	public ChangeRange( System.ComponentModel.IContainer container ) : base( container )
	{
		bool bSuccess = false;
		try
		{
			++m_InUpdate;
			_VCL_InitializeDefaults( container != null, false );
			-- m_InUpdate;
			bSuccess = true;
		}
		finally
		{
			if( bSuccess == false )
				base.Dispose( true );

		}
	}

	public ChangeRange( System.ComponentModel.IComponent root ) : base( root )
	{
		bool bSuccess = false;
		try
		{
			++m_InUpdate;
			_VCL_InitializeDefaults( ( root != null ), false );
			-- m_InUpdate;
			bSuccess = true;
		}
		finally
		{
			if( bSuccess == false )
				base.Dispose( true );

		}
	}

	/// <summary>
	/// Opened is true, so only the pins are created and registered; OpenVcl is not called.
	/// </summary>
	public ChangeRange( int Unused ) : base( 100 )
	{
		bool bSuccess = false;
		try
		{
			_VCL_InitializeDefaults( false, true );
			bSuccess = true;
		}
		finally
		{
			if( bSuccess == false )
				base.Dispose( true );

		}
	}

	public ChangeRange() : base( 100 )
	{
		bool bSuccess = false;
		try
		{
			_VCL_InitializeDefaults( false, false );
			bSuccess = true;
		}
		finally
		{
			if( bSuccess == false )
				base.Dispose( true );

		}
	}

	/// <summary>
	/// Once m_IsDisposed is set, a repeated call does nothing. Pin registrations are deleted before
	/// the pin objects are disposed.
	/// </summary>
	private void __Destroy()
	{
		if( m_IsDisposed )
			return;

		if( Object.ReferenceEquals( __VCL_TMP_Storage__, null ) == false )
		{
			(__VCL_TMP_Storage__ as System.IDisposable)?.Dispose();
			;
		}
		OpenWire.Proxy.Pin.OWPinDeleted(InputPin);
		OpenWire.Proxy.Pin.OWPinDeleted(OutputPin);
		(__m_VCL_InputPin as System.IDisposable)?.Dispose();;
		(__m_VCL_OutputPin as System.IDisposable)?.Dispose();;
	}

	/// <summary>
	/// The finally block makes base.Dispose(true) run even if __Destroy throws. A call with
	/// Disposing false skips __Destroy entirely.
	/// </summary>
	protected override void Dispose( bool Disposing )
	{
		if( Disposing )
		{
			try
			{
				__Destroy();
			}
			finally
			{
				base.Dispose( true );
			}
		}
		else
			base.Dispose( false );

	}


	/// <summary>
	/// Holds one pending entry per property, Max and Min; the getters and setters consult it before
	/// the handle.
	/// </summary>
	private class __T_VCL_TMP_STORAGE__
	{
		public Vcl.VclTmpStorage<double> Max;
		public Vcl.VclTmpStorage<double> Min;
	}

	private __T_VCL_TMP_STORAGE__ __VCL_TMP_Storage__;
}
}
