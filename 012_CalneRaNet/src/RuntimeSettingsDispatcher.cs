/*
 * Delivers settings-change events to registered handlers on the UI thread of a given Control.
 * Subscribe registers a handler under an owner, and UnsubscribeOwner removes all handlers of that
 * owner. Post marshals Publish onto the UI thread with BeginInvoke and waits for its result.
 * Publish copies the handler list under the lock and then calls each handler outside it. After
 * Dispose, Subscribe throws while Post and Publish return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using NLog;

namespace CalneRaNet
{
	internal sealed class RuntimeSettingsChangedEvent
	{
		public RuntimeSettingsChangedEvent(
			string requestId,
			IReadOnlyList<string> changedKeys,
			IReadOnlyList<string> changedFiles)
		{
			RequestId = requestId;
			ChangedKeys = changedKeys;
			ChangedFiles = changedFiles;
		}

		public string RequestId { get; }
		public IReadOnlyList<string> ChangedKeys { get; }
		public IReadOnlyList<string> ChangedFiles { get; }
	}

	internal sealed class RuntimeSettingsDispatcher : IDisposable
	{
		private static readonly Logger Log = LogManager.GetCurrentClassLogger();
		private readonly object listenersLock = new object();
		private readonly Control uiControl;
		private readonly List<Subscription> subscriptions = new List<Subscription>();
		private bool disposed;

		public RuntimeSettingsDispatcher(Control uiControl)
		{
			this.uiControl = uiControl ?? throw new ArgumentNullException(nameof(uiControl));
		}

		public void Subscribe(object owner, Action<RuntimeSettingsChangedEvent> handler)
		{
			if (owner == null)
			{
				throw new ArgumentNullException(nameof(owner));
			}

			if (handler == null)
			{
				throw new ArgumentNullException(nameof(handler));
			}

			lock (listenersLock)
			{
				if (disposed)
				{
					throw new ObjectDisposedException(nameof(RuntimeSettingsDispatcher));
				}

				subscriptions.Add(new Subscription(owner, handler));
			}
		}

		public void UnsubscribeOwner(object owner)
		{
			if (owner == null)
			{
				return;
			}

			lock (listenersLock)
			{
				// Owners are compared by reference, and every subscription of that owner is
				// removed.
				subscriptions.RemoveAll(subscription => subscription.Owner == owner);
			}
		}

		public bool Post(RuntimeSettingsChangedEvent settingsEvent)
		{
			if (settingsEvent == null)
			{
				throw new ArgumentNullException(nameof(settingsEvent));
			}

			lock (listenersLock)
			{
				if (disposed)
				{
					return false;
				}
			}

			// BeginInvoke needs a live window handle, so the post is refused when the control is
			// not in a usable state.
			if (uiControl.IsDisposed || uiControl.Disposing || !uiControl.IsHandleCreated)
			{
				return false;
			}

			try
			{
				// With RunContinuationsAsynchronously, continuations on the task do not run inline
				// inside the UI callback that completes it.
				var completion = new TaskCompletionSource<bool>(
					TaskCreationOptions.RunContinuationsAsynchronously);

				uiControl.BeginInvoke((Action)(() =>
				{
					completion.TrySetResult(Publish(settingsEvent));
				}));

				// Returns false if Publish does not finish within 4000ms or if any handler threw.
				// A timed-out Publish may still run later.
				return completion.Task.Wait(4000) && completion.Task.Result;
			}
			catch (InvalidOperationException)
			{
				return false;
			}
		}

		private bool Publish(RuntimeSettingsChangedEvent settingsEvent)
		{
			List<Action<RuntimeSettingsChangedEvent>> handlers;

			lock (listenersLock)
			{
				if (disposed)
				{
					return false;
				}

				// A copy is taken so that handlers can subscribe or unsubscribe without changing
				// the list while it is being iterated.
				handlers = subscriptions.Select(subscription => subscription.Handler).ToList();
			}

			var handledWithoutError = true;

			foreach (var handler in handlers)
			{
				try
				{
					handler(settingsEvent);
				}
				catch (Exception ex)
				{
					// A failing handler does not stop the remaining handlers from running.
					handledWithoutError = false;
					Log.Error(ex, "CalneRaNet runtime settings listener nije uspio.");
				}
			}

			return handledWithoutError;
		}

		public void Dispose()
		{
			lock (listenersLock)
			{
				disposed = true;
				subscriptions.Clear();
			}
		}

		private sealed class Subscription
		{
			public Subscription(object owner, Action<RuntimeSettingsChangedEvent> handler)
			{
				Owner = owner;
				Handler = handler;
			}

			public object Owner { get; }
			public Action<RuntimeSettingsChangedEvent> Handler { get; }
		}
	}
}
