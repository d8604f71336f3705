using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

[assembly: Xunit.TestFramework("Carbon.Tests.Support.UiThreadTestFramework", "Carbon.Tests")]

namespace Carbon.Tests.Support
{
	/// <summary>Helpers shared by the test classes.</summary>
	public static class TestSupport
	{
		private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		/// <summary>A loopback port nothing listens on at the moment.</summary>
		public static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		private static readonly System.Collections.Concurrent.BlockingCollection<Action> uiActions = new System.Collections.Concurrent.BlockingCollection<Action>();
		private static Thread uiThread;

		/// <summary>
		/// Runs the action on the one STA thread all WinForms tests share (as the program has one UI
		/// thread: Mono's WinForms marshals to the first UI thread, which UiThreadTestFramework makes
		/// this one) and rethrows what it throws; fails after the timeout.
		/// </summary>
		public static void RunSta(Action action, int timeoutMs = 60000)
		{
			lock (uiActions)
			{
				if (uiThread == null)
				{
					uiThread = new Thread(() => { foreach (Action next in uiActions.GetConsumingEnumerable()) next(); });
					uiThread.SetApartmentState(ApartmentState.STA);
					uiThread.IsBackground = true;
					uiThread.Start();
				}
			}
			ExceptionDispatchInfo error = null;
			var done = new ManualResetEventSlim();
			uiActions.Add(() =>
			{
				try { action(); }
				catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
				finally { done.Set(); }
			});
			if (!done.Wait(timeoutMs))
			{
				throw new TimeoutException("STA action did not end within " + timeoutMs + " ms");
			}
			error?.Throw();
		}

		/// <summary>
		/// Works the first visible form of type T (a modal dialog) from the dialog's own message
		/// loop, as a user would; the returned action rethrows what the work threw.
		/// </summary>
		public static Action WhenShown<T>(Action<T> work) where T : System.Windows.Forms.Form
		{
			Exception error = null;
			var timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += delegate
			{
				T form = System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (form == null) return;
				timer.Dispose();
				try { work(form); }
				catch (Exception ex) { error = ex; form.Close(); }
			};
			timer.Start();
			return () => { if (error != null) ExceptionDispatchInfo.Capture(error).Throw(); };
		}

		/// <summary>Calls a (private) method of an object, or of a type when target is a Type.</summary>
		public static object Call(object target, string method, params object[] args)
		{
			Type type = target as Type ?? target.GetType();
			MethodInfo info = null;
			for (Type t = type; info == null && t != null; t = t.BaseType)
			{
				info = t.GetMethod(method, Any | BindingFlags.DeclaredOnly);
			}
			try
			{
				return info.Invoke(target is Type ? null : target, args);
			}
			catch (TargetInvocationException ex)
			{
				ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				throw;
			}
		}

		/// <summary>Reads a (private) field or property of an object, or of a type when target is a Type.</summary>
		public static object Get(object target, string name)
		{
			Type type = target as Type ?? target.GetType();
			object instance = target is Type ? null : target;
			for (Type t = type; t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetField(name, Any | BindingFlags.DeclaredOnly);
				if (field != null) return field.GetValue(instance);
				PropertyInfo property = t.GetProperty(name, Any | BindingFlags.DeclaredOnly);
				if (property != null) return property.GetValue(instance);
			}
			throw new MissingMemberException(type.Name, name);
		}

		/// <summary>Sets a (private) field or property of an object, or of a type when target is a Type.</summary>
		public static void Set(object target, string name, object value)
		{
			Type type = target as Type ?? target.GetType();
			object instance = target is Type ? null : target;
			for (Type t = type; t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetField(name, Any | BindingFlags.DeclaredOnly);
				if (field != null) { field.SetValue(instance, value); return; }
				PropertyInfo property = t.GetProperty(name, Any | BindingFlags.DeclaredOnly);
				if (property != null) { property.SetValue(instance, value); return; }
			}
			throw new MissingMemberException(type.Name, name);
		}
	}

	/// <summary>Makes the shared UI thread the first WinForms thread, before any test runs.</summary>
	public class UiThreadTestFramework : Xunit.Sdk.XunitTestFramework
	{
		public UiThreadTestFramework(Xunit.Abstractions.IMessageSink messageSink) : base(messageSink)
		{
			TestSupport.RunSta(() => new System.Windows.Forms.Control().CreateControl());
		}
	}
}
