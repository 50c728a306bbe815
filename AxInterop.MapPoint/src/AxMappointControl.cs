/*
 * Wraps a COM map control in a Windows Forms AxHost so it can sit on a form and be driven through
 * typed .NET members. AxHost creates the ActiveX instance from the class ID, AttachInterfaces
 * casts it into the ocx field, and CreateSink then connects a multicaster object to the control's
 * event interface through a connection-point cookie that DetachSink later disconnects. Every
 * property and method forwards to ocx after checking that it is non-null, and throws
 * InvalidActiveXStateException otherwise, so none of them works before the control has been
 * created. Internal Raise methods fire the public .NET events, and the small classes at the end
 * carry each event's arguments.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Interop;
using Interop.MapPoint;

namespace AxInterop.MapPoint
{
    /// <summary>
    /// The Clsid attribute and the string passed to the base constructor carry the same class ID.
    /// AxHost uses the constructor value to create the COM object, so keep the two in step when
    /// changing either.
    /// </summary>
    [DesignTimeVisible(true)]
    [AxHost.Clsid("{8f78d7fc-bae4-46a4-a79a-052356ab3dd4}")]
    public class AxMappointControl : AxHost
    {
        /// <summary>
        /// Typed view of the created COM control. It stays null until AttachInterfaces succeeds,
        /// and every member below tests it before forwarding anything.
        /// </summary>
        private IMappointCtrl ocx = null;

        /// <summary>
        /// Only records the class ID. AxHost creates the COM instance later, when the control
        /// itself is created, so nothing is reachable through ocx right after construction.
        /// </summary>
        public AxMappointControl()
            : base("8f78d7fc-bae4-46a4-a79a-052356ab3dd4")
        {
        }

        /// <summary>
        /// DispId binds the property to the control's dispatch member with that ID. Hidden stops
        /// the designer from writing the value into generated code, so the value always comes from
        /// the live control.
        /// </summary>
        [DispId(-504)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int BorderStyle
        {
            // This guard is repeated in every member. A null ocx means the control is not created
            // yet or the cast failed, and the exception names both the member and whether a get or
            // a set was attempted.
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "BorderStyle",
                        AxHost.ActiveXInvokeKind.PropertyGet
                    );
                }

                // Reads straight from the COM object. Nothing is cached here, so each read is a
                // separate call into the control.
                return this.ocx.BorderStyle;
            }
            set
            {
                // The setter needs its own check because a property can be assigned before the
                // control exists, for example during form initialisation.
                if (this.ocx == null)
                {
                    throw new
                        AxHost.InvalidActiveXStateException(
                            "BorderStyle",
                            AxHost.ActiveXInvokeKind.PropertySet
                            );
                }
                // The value is handed over unchanged, and the COM control decides which values it
                // accepts.
                this.ocx.BorderStyle = value;
            }
        }

        /// <summary>
        /// Browsable(true) shows it in the property grid, but it is still Hidden from
        /// serialization. Declared here without override, it hides Control.TabStop, so code holding
        /// a plain Control reference reaches the base property and not the COM one.
        /// </summary>
        [DispId(-516)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool TabStop
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "TabStop",
                        AxHost.ActiveXInvokeKind.PropertyGet
                    );
                }

                // Getter and setter both go to the COM control rather than to the Windows Forms
                // tab order.
                return this.ocx.TabStop;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "TabStop",
                        AxHost.ActiveXInvokeKind.PropertySet
                    );
                }
                this.ocx.TabStop = value;
            }
        }

        /// <summary>
        /// Uses the interop library's GeoPointer enum instead of a Windows Forms Cursor, so values
        /// pass to COM without conversion.
        /// </summary>
        [DispId(-521)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual GeoPointer MousePointer
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "MousePointer",
                        AxHost.ActiveXInvokeKind.PropertyGet
                    );
                }
                return this.ocx.MousePointer;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "MousePointer",
                        AxHost.ActiveXInvokeKind.PropertySet
                    );
                }
                this.ocx.MousePointer = value;
            }
        }

        /// <summary>
        /// A short, matching the COM member's type. The wrapper does no range checking.
        /// </summary>
        [DispId(-520)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual short Appearance
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "Appearance",
                        AxHost.ActiveXInvokeKind.PropertyGet
                    );
                }
                return this.ocx.Appearance;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "Appearance",
                        AxHost.ActiveXInvokeKind.PropertySet
                    );
                }
                this.ocx.Appearance = value;
            }
        }

        /// <summary>
        /// Getter only, so the load state can be observed but not assigned here. It pairs with the
        /// ReadyStateChange event declared below.
        /// </summary>
        [DispId(-525)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual tagREADYSTATE ReadyState
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "ReadyState",
                        AxHost.ActiveXInvokeKind.PropertyGet
                    );
                }
                // Returns the interop enum value exactly as the control reports it.
                return this.ocx.ReadyState;
            }
        }

        /// <summary>
        /// Read-only. Browsable(false) keeps it out of the property grid, since its value exists
        /// only on a running control.
        /// </summary>
        [DispId(2)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [Browsable(false)]
        public virtual string FullMapName
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "FullMapName",
                        AxHost.ActiveXInvokeKind.PropertyGet
                    );
                }
                // Each read asks the COM object again, so the result follows whatever map is
                // currently open.
                return this.ocx.FullMapName;
            }
        }

        /// <summary>
        /// Returns the COM Map object itself and not a .NET copy, so changes made through it act on
        /// the live map.
        /// </summary>
        [DispId(1)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Bindable(BindableSupport.Yes)]
        public virtual Map ActiveMap
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "ActiveMap",
                        AxHost.ActiveXInvokeKind.PropertyGet
                    );
                }
                return this.ocx.ActiveMap;
            }
        }

        /// <summary>
        /// Read and write both go to the COM control, and the GeoPaneState enum is passed through
        /// unchanged.
        /// </summary>
        [DispId(3)]
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual GeoPaneState PaneState
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "PaneState",
                        AxHost.ActiveXInvokeKind.PropertyGet
                    );
                }
                return this.ocx.PaneState;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "PaneState",
                        AxHost.ActiveXInvokeKind.PropertySet
                    );
                }
                this.ocx.PaneState = value;
            }
        }

        /// <summary>
        /// Units changes how the control reports distances. This wrapper only forwards the enum
        /// value.
        /// </summary>
        [DispId(4)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        public virtual GeoUnits Units
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "Units",
                        AxHost.ActiveXInvokeKind.PropertyGet
                    );
                }
                return this.ocx.Units;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "Units",
                        AxHost.ActiveXInvokeKind.PropertySet
                    );
                }
                this.ocx.Units = value;
            }
        }

        /// <summary>
        /// Read-only string supplied by the control, with no formatting or parsing applied here.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(5)]
        public virtual string Build
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "Build",
                        AxHost.ActiveXInvokeKind.PropertyGet
                    );
                }
                return this.ocx.Build;
            }
        }

        /// <summary>
        /// Read-only string from the control. Like Build, it cannot be set from .NET.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(6)]
        public virtual string Version
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "Version",
                        AxHost.ActiveXInvokeKind.PropertyGet
                    );
                }
                return this.ocx.Version;
            }
        }

        /// <summary>
        /// Hidden from the grid and from serialization, so it is set only at run time. The string
        /// goes to the control unvalidated.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [Browsable(false)]
        [DispId(7)]
        public virtual string ActivePrinter
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "ActivePrinter",
                        AxHost.ActiveXInvokeKind.PropertyGet
                    );
                }
                return this.ocx.ActivePrinter;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "ActivePrinter",
                        AxHost.ActiveXInvokeKind.PropertySet
                    );
                }
                this.ocx.ActivePrinter = value;
            }
        }

        /// <summary>
        /// A read/write flag forwarded to the control. Setting it before creation throws, like
        /// every other setter.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [DispId(8)]
        public virtual bool ItineraryVisible
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "ItineraryVisible",
                        AxHost.ActiveXInvokeKind.PropertyGet
                    );
                }
                return this.ocx.ItineraryVisible;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "ItineraryVisible",
                        AxHost.ActiveXInvokeKind.PropertySet
                    );
                }
                this.ocx.ItineraryVisible = value;
            }
        }

        /// <summary>
        /// Returns the control's Toolbars collection object, so callers work on the live toolbars.
        /// </summary>
        [Bindable(BindableSupport.Yes)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(9)]
        public virtual Toolbars Toolbars
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "Toolbars",
                        AxHost.ActiveXInvokeKind.PropertyGet
                    );
                }
                return this.ocx.Toolbars;

            }
        }

        /// <summary>
        /// Control already has a Region property of type System.Drawing.Region, so this one takes
        /// another name while still forwarding to the COM Region member.
        /// </summary>
        [DispId(10)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(BindableSupport.Yes)]
        [Browsable(false)]
        public virtual GeoMapRegion CtlRegion
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException(
                        "CtlRegion",
                        AxHost.ActiveXInvokeKind.PropertyGet
                    );
                }
                // The public name differs from the COM member read here, which matters when
                // searching the interop type for it.
                return this.ocx.Region;

            }
        }

        // Event _IMappointCtrlEvents_Event_BeforeClick
        public event _IMappointCtrlEvents_BeforeClickEventHandler BeforeClick;

        // Event _IMappointCtrlEvents_Event_BeforeDblClick
        public event _IMappointCtrlEvents_BeforeDblClickEventHandler BeforeDblClick;

        // Event _IMappointCtrlEvents_Event_ReadyStateChange
        public event EventHandler ReadyStateChange;

        // Event _IMappointCtrlEvents_Event_DataMapChange
        public event _IMappointCtrlEvents_DataMapChangeEventHandler DataMapChange;

        // Event _IMappointCtrlEvents_Event_MouseDown
        public event _IMappointCtrlEvents_MouseDownEventHandler MouseDownEvent;

        // Event _IMappointCtrlEvents_Event_MouseMove
        public event _IMappointCtrlEvents_MouseMoveEventHandler MouseMoveEvent;

        // Event _IMappointCtrlEvents_Event_MouseUp
        public event _IMappointCtrlEvents_MouseUpEventHandler MouseUpEvent;

        // Event _IMappointCtrlEvents_Event_NewDataSet
        public event _IMappointCtrlEvents_NewDataSetEventHandler NewDataSet;

        // Event _IMappointCtrlEvents_Event_RouteAfterCalculate
        public event _IMappointCtrlEvents_RouteAfterCalculateEventHandler RouteAfterCalculate;

        // Event _IMappointCtrlEvents_Event_RouteAfterOptimize
        public event _IMappointCtrlEvents_RouteAfterOptimizeEventHandler RouteAfterOptimize;

        // Event _IMappointCtrlEvents_Event_SelectionChange
        public event _IMappointCtrlEvents_SelectionChangeEventHandler SelectionChange;

        // Event _IMappointCtrlEvents_Event_AfterRedraw
        public event EventHandler AfterRedraw;
       
        // Event _IMappointCtrlEvents_Event_AfterViewChange
        public event EventHandler AfterViewChange;
       
        /// <summary>
        /// Methods use the MethodInvoke kind in the exception, so callers can tell a failed call
        /// from a failed property access.
        /// </summary>
        public virtual void CloseMap()
        {
            if (this.ocx == null)
            {
                throw new
                    AxHost.InvalidActiveXStateException(
                        "CloseMap",
                        AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CloseMap();

        }

        /// <summary>
        /// fileName goes straight to the control with no checks here, so empty or bad paths are the
        /// COM member's to handle.
        /// </summary>
        public virtual void SaveMapAs(string fileName)
        {
            if (this.ocx == null)
            {
                throw new
                    AxHost.InvalidActiveXStateException(
                        "SaveMapAs",
                        AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SaveMapAs(fileName);

        }

        /// <summary>
        /// Saves to the map's existing location, while SaveMapAs takes an explicit path.
        /// </summary>
        public virtual void SaveMap()
        {
            if (this.ocx == null)
            {
                throw new
                    AxHost.InvalidActiveXStateException(
                        "SaveMap",
                        AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SaveMap();

        }

        /// <summary>
        /// Returns the COM Map opened from fileName. The result comes back from the control
        /// unchanged.
        /// </summary>
        public virtual Map OpenMap(string fileName)
        {
            if (this.ocx == null)
            {
                throw new
                    AxHost.InvalidActiveXStateException("OpenMap",
                        AxHost.ActiveXInvokeKind.MethodInvoke);
            }
          return  this.ocx.OpenMap(fileName);

        }

        /// <summary>
        /// template is typed object and passed through untouched, so the COM member decides what a
        /// valid template value is.
        /// </summary>
        public virtual Map NewMap(object template)
        {
            if (this.ocx == null)
            {
                throw new
                    AxHost.InvalidActiveXStateException("NewMap",
                        AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.NewMap(template);

        }

    
        #region Implementation of AxHost
        /// <summary>
        /// Holds the sink handed to the connection point. It is created in CreateSink with a
        /// reference back to this control.
        /// </summary>
        private AxMappointControlEventMulticaster eventMulticaster;
        /// <summary>
        /// Handle for the event connection. DetachSink disconnects through it.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// AxHost calls this to wire up events. It reads ocx, so it relies on AttachInterfaces
        /// having assigned that field first.
        /// </summary>
        protected override void CreateSink()
        {
            // Create and hook-up the event handler.
            try
            {
                // The multicaster is built before the cookie, so the sink exists before the
                // control can deliver any event to it.
                this.eventMulticaster = new AxMappointControlEventMulticaster(this);
                // ConnectionPointCookie finds the connection point for _IMappointCtrlEvents on the
                // COM object and advises it with the multicaster, which must implement that
                // interface.
                this.cookie = new AxHost.ConnectionPointCookie(this.ocx,
                    this.eventMulticaster,
                    typeof(Interop.MapPoint._IMappointCtrlEvents));
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Counterpart of CreateSink, called by AxHost during teardown.
        /// </summary>
        protected override void DetachSink()
        {
            // Disconnect the event handler.
            try
            {
                // Disconnect unadvises the sink, so the COM object stops calling into the
                // multicaster.
                this.cookie.Disconnect();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// AxHost calls this once the COM instance exists, so that the wrapper can capture typed
        /// interfaces on it.
        /// </summary>
        protected override void AttachInterfaces()
        {
            // Attach the interface(s) (i.e., instantiated ActiveX control).
            try
            {
                // GetOcx returns the underlying COM object, and the cast asks it for
                // IMappointCtrl. If the cast throws, the catch leaves ocx null, so every member
                // keeps throwing InvalidActiveXStateException.
                this.ocx =
                    (Interop.MapPoint.IMappointCtrl)
                    this.GetOcx();
            }
            catch (Exception) { }
        }
        #endregion
        #region Outgoing Interface event raisers
        // Raise event ReadyStateChange
        internal void RaiseOnReadyStateChange(object sender, EventArgs e)
        {
            // The event field is null when nothing has subscribed, so the check skips the call.
            // Subscribers run synchronously on the calling thread, in the order they subscribed.
            if (ReadyStateChange != null)
            {
                ReadyStateChange(sender, e);
            }
        }

        // Raise event MouseUpEvent
        internal void RaiseOnMouseUpEvent(object sender, _IMappointCtrlEvents_MouseUpEvent e)
        {
            // Same null check. Handlers receive the argument object exactly as it was passed in.
            if (MouseUpEvent != null)
            {
                MouseUpEvent(sender, e);
            }
        }

        // Raise event MouseMoveEvent
        internal void RaiseOnMouseMoveEvent(object sender, _IMappointCtrlEvents_MouseMoveEvent e)
        {
            // Mouse moves may arrive often, and with no subscribers this costs only the null
            // check.
            if (MouseMoveEvent != null)
            {
                MouseMoveEvent(sender, e);
            }
        }

        // Raise event MouseDownEvent
        internal void RaiseOnMouseDownEvent(object sender, _IMappointCtrlEvents_MouseDownEvent e)
        {
            // Forwards the mouse-down arguments untouched to every subscriber.
            if (MouseDownEvent != null)
            {
                MouseDownEvent(sender, e);
            }
        }

        // Raise event BeforeClick
        internal void RaiseOnBeforeClick(object sender, _IMappointCtrlEvents_BeforeClickEvent e)
        {
            // All handlers share one argument object, so a cancel flag set by one is visible to
            // later handlers and to the caller after this returns.
            if (BeforeClick != null)
            {
                BeforeClick(sender, e);
            }
        }

        // Raise event BeforeDblClick
        internal void RaiseOnBeforeDblClick(object sender, _IMappointCtrlEvents_BeforeDblClickEvent e)
        {
            // Works like BeforeClick: the shared argument object carries any cancel value back to
            // the caller.
            if (BeforeDblClick != null)
            {
                BeforeDblClick(sender, e);
            }
        }

        // Raise event SelectionChange
        internal void RaiseOnSelectionChange(
            object sender,
            _IMappointCtrlEvents_SelectionChangeEvent e)
        {
            // Passes both the old and the new selection in a single argument object.
            if (SelectionChange != null)
            {
                SelectionChange(sender, e);
            }
        }

        // Raise event DataMapChange
        internal void RaiseOnDataMapChange(
            object sender,
            _IMappointCtrlEvents_DataMapChangeEvent e)
        {
            // The changed dataset reaches handlers as the COM DataSet object in the argument.
            if (DataMapChange != null)
            {
                DataMapChange(sender, e);
            }
        }
        // Raise event NewDataSet
        internal void RaiseOnNewDataSet(object sender, _IMappointCtrlEvents_NewDataSetEvent e)
        {
            // Raised with the newly created dataset wrapped in the argument object.
            if (NewDataSet != null)
            {
                NewDataSet(sender, e);
            }
        }

        // Raise event RouteAfterOptimize
        internal void RaiseOnRouteAfterOptimize(
            object sender,
            _IMappointCtrlEvents_RouteAfterOptimizeEvent e)
        {
            // Hands subscribers the COM Route object carried in the argument.
            if (RouteAfterOptimize != null)
            {
                RouteAfterOptimize(sender, e);
            }
        }

        // Raise event RouteAfterCalculate
        internal void RaiseOnRouteAfterCalculate(
            object sender,
            _IMappointCtrlEvents_RouteAfterCalculateEvent e)
        {
            // Like RouteAfterOptimize, but for the calculate notification.
            if (RouteAfterCalculate != null)
            {
                RouteAfterCalculate(sender, e);
            }
        }

        // Raise event AfterRedraw
        internal void RaiseOnAfterRedraw(object sender, EventArgs e)
        {
            // Uses plain EventArgs, because this event carries no data.
            if (AfterRedraw != null)
            {
                AfterRedraw(sender, e);
            }
        }

        // Raise event AfterViewChange
        internal void RaiseOnAfterViewChange(object sender, EventArgs e)
        {
            // Plain EventArgs, since no view data is passed.
            if (AfterViewChange != null)
            {
                AfterViewChange(sender, e);
            }
        }

        #endregion
    }

    public delegate void _IMappointCtrlEvents_BeforeClickEventHandler(object sender,
        _IMappointCtrlEvents_BeforeClickEvent e);
    /// <summary>
    /// A mutable argument holder. Its fields are public so handlers read and write them directly.
    /// </summary>
    public class _IMappointCtrlEvents_BeforeClickEvent
    {
        public int button;
        public int shift;
        public int x;
        public int y;
        /// <summary>
        /// The constructor does not set it, so it starts false. A handler sets it to true, and code
        /// holding the same instance reads it after the event returns.
        /// </summary>
        public bool cancel;

        /// <summary>
        /// Copies the four values as given, with no range checks on the coordinates or button
        /// codes.
        /// </summary>
        public _IMappointCtrlEvents_BeforeClickEvent(
            int button,
            int shift,
            int x,
            int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public delegate void _IMappointCtrlEvents_BeforeDblClickEventHandler(object sender,
        _IMappointCtrlEvents_BeforeDblClickEvent e);

    /// <summary>
    /// Same shape as the single-click class, including the writable cancel field.
    /// </summary>
    public class _IMappointCtrlEvents_BeforeDblClickEvent
    {
        public int button;
        public int shift;
        public int x;
        public int y;
        /// <summary>
        /// Starts false because the constructor leaves it unset. Handlers may set it, and the
        /// caller reads it back afterwards.
        /// </summary>
        public bool cancel;

        public _IMappointCtrlEvents_BeforeDblClickEvent(
            int button,
            int shift,
            int x,
            int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public delegate void _IMappointCtrlEvents_DataMapChangeEventHandler(object sender,
        _IMappointCtrlEvents_DataMapChangeEvent e);

    /// <summary>
    /// Carries only the dataset that changed.
    /// </summary>
    public class _IMappointCtrlEvents_DataMapChangeEvent
    {
        /// <summary>
        /// A COM object reference. Handlers act on the live dataset through it.
        /// </summary>
        public Interop.MapPoint.DataSet pChangedDataSet;

        public _IMappointCtrlEvents_DataMapChangeEvent(
            Interop.MapPoint.DataSet pChangedDataSet)
        {
            this.pChangedDataSet = pChangedDataSet;
        }
    }

    public delegate void _IMappointCtrlEvents_MouseDownEventHandler(object sender,
        _IMappointCtrlEvents_MouseDownEvent e);
    /// <summary>
    /// Unlike the click classes, the mouse classes have no cancel field, so handlers can observe
    /// these events but not veto them.
    /// </summary>
    public class _IMappointCtrlEvents_MouseDownEvent
    {
        public int button;
        public int shift;
        public int x;
        public int y;

        public _IMappointCtrlEvents_MouseDownEvent(
            int button,
            int shift,
            int x,
            int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public delegate void _IMappointCtrlEvents_MouseMoveEventHandler(object sender,
        _IMappointCtrlEvents_MouseMoveEvent e);
    /// <summary>
    /// Same four values as MouseDown, with no cancel field.
    /// </summary>
    public class _IMappointCtrlEvents_MouseMoveEvent
    {
        public int button;
        public int shift;
        public int x;
        public int y;

        public _IMappointCtrlEvents_MouseMoveEvent(
            int button,
            int shift,
            int x,
            int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public delegate void _IMappointCtrlEvents_MouseUpEventHandler(object sender,
        _IMappointCtrlEvents_MouseUpEvent e);
    /// <summary>
    /// Same four values as the other mouse classes.
    /// </summary>
    public class _IMappointCtrlEvents_MouseUpEvent
    {
        public int button;
        public int shift;
        public int x;
        public int y;

        public _IMappointCtrlEvents_MouseUpEvent(
            int button,
            int shift,
            int x,
            int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public delegate void _IMappointCtrlEvents_NewDataSetEventHandler(object sender,
        _IMappointCtrlEvents_NewDataSetEvent e);
    /// <summary>
    /// Holds the dataset created in the control.
    /// </summary>
    public class _IMappointCtrlEvents_NewDataSetEvent
    {
        public Interop.MapPoint.DataSet pNewDataSet;

        public _IMappointCtrlEvents_NewDataSetEvent(
            Interop.MapPoint.DataSet pNewDataSet)
        {
            this.pNewDataSet = pNewDataSet;
        }
    }

    public delegate void _IMappointCtrlEvents_RouteAfterCalculateEventHandler(object sender,
        _IMappointCtrlEvents_RouteAfterCalculateEvent e);
    /// <summary>
    /// Holds the route the control reports after calculating.
    /// </summary>
    public class _IMappointCtrlEvents_RouteAfterCalculateEvent
    {
        public Interop.MapPoint.Route pRoute;

        public _IMappointCtrlEvents_RouteAfterCalculateEvent(
            Interop.MapPoint.Route pRoute)
        {
            this.pRoute = pRoute;
        }
    }

    public delegate void _IMappointCtrlEvents_RouteAfterOptimizeEventHandler(object sender,
        _IMappointCtrlEvents_RouteAfterOptimizeEvent e);
    /// <summary>
    /// Same shape as the calculate class, for the optimize notification.
    /// </summary>
    public class _IMappointCtrlEvents_RouteAfterOptimizeEvent
    {
        public Interop.MapPoint.Route pRoute;

        public _IMappointCtrlEvents_RouteAfterOptimizeEvent(
            Interop.MapPoint.Route pRoute)
        {
            this.pRoute = pRoute;
        }
    }

    public delegate void _IMappointCtrlEvents_SelectionChangeEventHandler(object sender,
        _IMappointCtrlEvents_SelectionChangeEvent e);

    /// <summary>
    /// Both selections are typed object, so handlers must test or cast them to whatever concrete
    /// type they expect.
    /// </summary>
    public class _IMappointCtrlEvents_SelectionChangeEvent
    {
        public object pNewSelection;
        public object pOldSelection;

        public _IMappointCtrlEvents_SelectionChangeEvent(
            object pNewSelection,
            object pOldSelection)
        {
            // Stores the values in the order new, then old, matching the constructor parameters.
            this.pNewSelection = pNewSelection;
            this.pOldSelection = pOldSelection;
        }
    }

}
