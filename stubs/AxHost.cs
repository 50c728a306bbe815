// Stand-in for ActiveX hosting, not a COM host: Mono's System.Windows.Forms.AxHost has no COM, so this
// plain Control makes the control class whose [Guid] the Clsid names, hosts it as a child window, and
// hands it the wrapper's event sink.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AxInterop
{
	/// <summary>
	/// A control that takes event sinks: what ConnectionPointCookie connects to.
	/// </summary>
	internal interface IEventSource
	{
		void Advise(object sink);
		void Unadvise(object sink);
	}

	public class AxHost : Control
	{
		private readonly Guid clsid;
		private object ocx;

		/// <summary>
		/// Makes the control at once, as a host does when the control is made: AttachInterfaces, then
		/// CreateSink.
		/// </summary>
		protected AxHost(string clsid)
		{
			this.clsid = new Guid(clsid);
			AttachInterfaces();
			CreateSink();
		}

		protected virtual void AttachInterfaces() { }

		protected virtual void CreateSink() { }

		protected virtual void DetachSink() { }

		/// <summary>
		/// The control whose [Guid] is the Clsid, made on the first call and docked in this window.
		/// </summary>
		protected object GetOcx()
		{
			if (ocx != null) return ocx;
			foreach (Type t in typeof(AxHost).Assembly.GetTypes())
			{
				GuidAttribute g = (GuidAttribute)Attribute.GetCustomAttribute(t, typeof(GuidAttribute));
				if (g == null || t.IsInterface || new Guid(g.Value) != clsid) continue;
				ocx = Activator.CreateInstance(t);
				Control c = ocx as Control;
				if (c != null)
				{
					c.Dock = DockStyle.Fill;
					Controls.Add(c);
				}
				return ocx;
			}
			throw new COMException("Class not registered: " + clsid.ToString("B"));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) DetachSink();
			base.Dispose(disposing);
		}

		[AttributeUsage(AttributeTargets.Class, Inherited = false)]
		public sealed class ClsidAttribute : Attribute
		{
			public ClsidAttribute(string clsid) { }
		}

		public enum ActiveXInvokeKind
		{
			MethodInvoke,
			PropertyGet,
			PropertySet
		}

		public class InvalidActiveXStateException : Exception
		{
			public InvalidActiveXStateException(string name, ActiveXInvokeKind kind)
				: base(kind + " " + name + ": the control is not made")
			{
			}
		}

		/// <summary>
		/// Connects a sink that implements the event interface to the control until Disconnect.
		/// </summary>
		public class ConnectionPointCookie
		{
			private IEventSource source;
			private object sink;

			public ConnectionPointCookie(object source, object sink, Type eventInterface)
			{
				if (!eventInterface.IsInstanceOfType(sink) || !(source is IEventSource))
					throw new InvalidCastException("No connection point for " + eventInterface.Name);
				this.source = (IEventSource)source;
				this.sink = sink;
				this.source.Advise(sink);
			}

			public void Disconnect()
			{
				if (source == null) return;
				source.Unadvise(sink);
				source = null;
			}
		}
	}
}
