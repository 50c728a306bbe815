/*
 * Relays the control's events to the wrapper. Each callback packs its arguments into the wrapper's
 * event object for that event, or passes EventArgs.Empty for ReadyStateChange, AfterRedraw and
 * AfterViewChange, which carry no data. It then calls the wrapper's Raise method with the wrapper
 * itself as sender, so handlers never see this sink. BeforeClick and BeforeDblClick also pass
 * their cancel flag to the handlers and back to the control.
 */
using Interop.MapPoint;

namespace AxInterop.MapPoint
{
	/// <summary>
	/// The wrapper's own event sink: CreateSink connects it to the control, and it forwards each event
	/// to the matching Raise method of the wrapper with the matching event object.
	/// </summary>
	public class AxMappointControlEventMulticaster : _IMappointCtrlEvents
	{
		/// <summary>
		/// Set once by the constructor and used by every callback, both as the object whose Raise
		/// method runs and as the sender, so a null parent makes the first event throw.
		/// </summary>
		private AxMappointControl parent;

		public AxMappointControlEventMulticaster(AxMappointControl parent)
		{
			this.parent = parent;
		}

		/// <summary>
		/// A handler's cancel goes back to the control, which then drops the click.
		/// </summary>
		public virtual void BeforeClick(int button, int shift, int x, int y, ref bool cancel)
		{
			_IMappointCtrlEvents_BeforeClickEvent e = new _IMappointCtrlEvents_BeforeClickEvent(button, shift, x, y);
			// The incoming value seeds the event's cancel so that a cancel the control already set
			// stays unless a handler clears it. Copying e.cancel back after the raise is the only
			// way a handler's answer gets out through the ref parameter.
			e.cancel = cancel;
			parent.RaiseOnBeforeClick(parent, e);
			cancel = e.cancel;
		}

		public virtual void BeforeDblClick(int button, int shift, int x, int y, ref bool cancel)
		{
			// Same cancel round trip as BeforeClick.
			_IMappointCtrlEvents_BeforeDblClickEvent e = new _IMappointCtrlEvents_BeforeDblClickEvent(button, shift, x, y);
			e.cancel = cancel;
			parent.RaiseOnBeforeDblClick(parent, e);
			cancel = e.cancel;
		}

		public virtual void ReadyStateChange()
		{
			parent.RaiseOnReadyStateChange(parent, System.EventArgs.Empty);
		}

		public virtual void DataMapChange(DataSet pChangedDataSet)
		{
			parent.RaiseOnDataMapChange(parent, new _IMappointCtrlEvents_DataMapChangeEvent(pChangedDataSet));
		}

		public virtual void MouseDown(int button, int shift, int x, int y)
		{
			// Button, shift and coordinates pass through unchanged. The stub control sends 1, 2 or
			// 4 for left, right or middle, 0 for anything else, and shift 0 every time.
			parent.RaiseOnMouseDownEvent(parent, new _IMappointCtrlEvents_MouseDownEvent(button, shift, x, y));
		}

		public virtual void MouseMove(int button, int shift, int x, int y)
		{
			parent.RaiseOnMouseMoveEvent(parent, new _IMappointCtrlEvents_MouseMoveEvent(button, shift, x, y));
		}

		public virtual void MouseUp(int button, int shift, int x, int y)
		{
			parent.RaiseOnMouseUpEvent(parent, new _IMappointCtrlEvents_MouseUpEvent(button, shift, x, y));
		}

		public virtual void NewDataSet(DataSet pNewDataSet)
		{
			parent.RaiseOnNewDataSet(parent, new _IMappointCtrlEvents_NewDataSetEvent(pNewDataSet));
		}

		public virtual void RouteAfterCalculate(Route pRoute)
		{
			parent.RaiseOnRouteAfterCalculate(parent, new _IMappointCtrlEvents_RouteAfterCalculateEvent(pRoute));
		}

		public virtual void RouteAfterOptimize(Route pRoute)
		{
			parent.RaiseOnRouteAfterOptimize(parent, new _IMappointCtrlEvents_RouteAfterOptimizeEvent(pRoute));
		}

		public virtual void SelectionChange(object pNewSelection, object pOldSelection)
		{
			// The new selection comes before the old, both here and in the event object.
			parent.RaiseOnSelectionChange(parent, new _IMappointCtrlEvents_SelectionChangeEvent(pNewSelection, pOldSelection));
		}

		public virtual void AfterRedraw()
		{
			parent.RaiseOnAfterRedraw(parent, System.EventArgs.Empty);
		}

		public virtual void AfterViewChange()
		{
			parent.RaiseOnAfterViewChange(parent, System.EventArgs.Empty);
		}
	}
}
