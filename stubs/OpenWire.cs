// Stand-in for the maker's pin runtime (OpenWire.Proxy), which no registry serves; written for this
// project from its callers. A pin is known by its owner and name, and links belong to those, so a pin
// that a component builds again keeps its links. Data is a double, a RangedReal or a bool.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace OpenWire.Proxy
{
    /// <summary>A real value with the range it lies in.</summary>
    public struct RangedReal
    {
        public double Value, Min, Max;

        public RangedReal( double value, double min, double max ) { Value = value; Min = min; Max = max; }
    }

    public class Pin
    {
        internal sealed class State
        {
            public object Owner;
            public string Name;
            public bool Deleted;
            public Action<object> Received;
            public readonly List<State> Links = new List<State>();
        }

        static readonly ConditionalWeakTable<object, Dictionary<string, State>> sStates = new ConditionalWeakTable<object, Dictionary<string, State>>();
        internal readonly State fState;

        /// <summary>The pin of owner and name; it takes over the links of other.</summary>
        internal Pin( object owner, string name, Pin other )
        {
            var states = sStates.GetOrCreateValue( owner );
            if( !states.TryGetValue( name, out fState ) )
                states.Add( name, fState = new State { Owner = owner, Name = name } );

            if( other != null && other.fState != fState )
                foreach( var link in other.fState.Links.ToArray() )
                {
                    Unlink( other.fState, link );
                    Link( fState, link );
                }
        }

        internal static void Link( State a, State b )
        {
            if( !a.Links.Contains( b ) )
            {
                a.Links.Add( b );
                b.Links.Add( a );
            }
        }

        static void Unlink( State a, State b )
        {
            a.Links.Remove( b );
            b.Links.Remove( a );
        }

        /// <summary>Runs action on the pin and, for a pin list, on each of its pins.</summary>
        static void ForEach( Pin pin, Action<State> action )
        {
            if( pin == null )
                return;

            foreach( var state in sStates.GetOrCreateValue( pin.fState.Owner ).Values.ToArray() )
                if( state == pin.fState || state.Name.StartsWith( pin.fState.Name + "[" ) )
                    action( state );
        }

        /// <summary>The pin can carry data.</summary>
        public static void OWPinRegister( Pin pin ) { ForEach( pin, state => state.Deleted = false ); }

        /// <summary>The pin can carry no data, and its links are cut.</summary>
        public static void OWPinDeleted( Pin pin )
        {
            ForEach( pin, state =>
            {
                state.Deleted = true;
                foreach( var link in state.Links.ToArray() )
                    Unlink( state, link );
            } );
        }

        /// <summary>Sends data from the pin of owner and name to each sink linked to it.</summary>
        internal static void Send( object owner, string name, object data )
        {
            Dictionary<string, State> states;
            State source;
            if( !sStates.TryGetValue( owner, out states ) || !states.TryGetValue( name, out source ) || source.Deleted )
                return;

            foreach( var sink in source.Links.ToArray() )
                if( !sink.Deleted )
                {
                    var component = sink.Owner as Vcl.VclComponent;
                    if( component != null )
                        Vcl.Native.Access.VCL_Find( component.Get_Own_Handle() )?.Receive( sink.Name, data );

                    sink.Received?.Invoke( data );
                }
        }
    }

    public class SinkPin : Pin
    {
        public SinkPin( object owner, string name ) : base( owner, name, null ) { }
        public SinkPin( object owner, string name, SinkPin other ) : base( owner, name, other ) { }

        /// <summary>Each piece of data that arrives at this pin, for a program that reads it.</summary>
        public event Action<object> Received
        {
            add { fState.Received += value; }
            remove { fState.Received -= value; }
        }
    }

    public class SourcePin : Pin
    {
        public SourcePin( object owner, string name ) : base( owner, name, null ) { }
        public SourcePin( object owner, string name, SourcePin other ) : base( owner, name, other ) { }

        public void Connect( SinkPin sink ) { Link( fState, sink.fState ); }
    }

    public class PinList : Pin
    {
        public PinList( object owner, string name ) : base( owner, name, null ) { }
        public PinList( object owner, string name, PinList other ) : base( owner, name, other ) { }

        /// <summary>The index-th source pin of the list.</summary>
        public SourcePin this[ int index ] { get { return new SourcePin( fState.Owner, ItemName( fState.Name, index ) ); } }

        internal static string ItemName( string name, int index ) { return name + "[" + index + "]"; }
    }
}
