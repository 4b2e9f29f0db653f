/*
 * Serves a small HTTP command interface on MiniHttpd. The root directory maps four request names
 * to handler objects. Each handler reads query parameters, calls one method on the server's UI,
 * and answers with a one-element XML document. A fresh handler is created on every GetFile call,
 * and all handlers share a static request counter that only ties START and END log lines together.
 * Any exception from parsing or from the UI call is caught in the handler and returned as an Error
 * element instead of reaching the server.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using NLog;
using System.Xml;
using System.IO;
using MiniHttpd;

namespace PlanBrowser
{
	/// <summary>
	/// Root directory for forwarding HTTP requests to PlanBrowser sub-components.
	/// </summary>
	class PlanBrowserDirectory:IDirectory
	{
		private static readonly Logger Log = LogManager.GetCurrentClassLogger();
		PlanBrowserServer _server;

		/// <summary>
		/// Interlocked.Increment keeps ids unique when requests arrive on different threads; the
		/// first request gets 1.
		/// </summary>
		static int _requestIdCounter = 0;
		private static int NextRequestId() => Interlocked.Increment(ref _requestIdCounter);

		internal PlanBrowserDirectory (PlanBrowserServer Server)
		{
			_server = Server;
			Log.Debug("PlanBrowserDirectory CTOR called.");
		}
	
	
		#region IDirectory Members
	
		public IFile GetFile (string filename)
		{
			Log.Debug("PlanBrowserDirectory.GetFile called for filename: '{0}'", filename);
			
			// Names are compared exactly and case-sensitively against showtime, addtolist,
			// playback and deletefromlist.
			if ("showtime" == filename)
				return new ShowTimeFile(this, _server);
			else if ("addtolist" == filename)
				return new AddToListFile(this, _server);
			else if ("playback" == filename)
				return new PlaybackFile(this, _server);
			else if ("deletefromlist" == filename)
				return new DeleteFromList(this, _server);
			else
			{
				Log.Warn("No handler found for filename: '{0}'", filename);
				// Null tells the caller that no file exists for this name.
				return null;
			}
		}
	
		/// <summary>
		/// This directory exposes no subdirectories and lists no files; requests are handled only
		/// through GetFile.
		/// </summary>
		public IDirectory GetDirectory (string dir)
		{
			return null;
		}
	
		public ICollection GetFiles ()
		{
			return new IFile[]{};
		}
	
		public ICollection GetDirectories ()
		{
			return new IDirectory[]{};
		}

		public string Name
		{
			get { return null; }
		}

		
		public IDirectory Parent
		{
			get { return null; }
		}

	#endregion
		
		public void Dispose ()
		{}
	
	#region IResource Members
	
		public IResource GetResource (string name)
		{
			return null;
		}
	#endregion

		private class ShowTimeFile : RequestBase
		{
			public ShowTimeFile(PlanBrowserDirectory directory, PlanBrowserServer Server) : base (directory, Server)
			{
				Log.Debug("ShowTimeFile CTOR.");
			}

			public override void OnFileRequested (HttpRequest request, IDirectory directory)
			{
				int reqId = NextRequestId();
				var sw = Stopwatch.StartNew();
				int threadId = Thread.CurrentThread.ManagedThreadId;
				// If this yields null or an empty string, ParseQueryDateTime throws
				// ArgumentNullException, which is caught below.
				string timeString = request.Query["time"];

				Log.Info("REQ START reqId={0} endpoint=/showtime threadId={1} time={2}", reqId, threadId, timeString);
				try
				{
					DateTime startTime = ParseQueryDateTime(timeString);

					Log.Debug("REQ reqId={0} parsed startTime={1}. Calling UI.ScrollToTime...", reqId, startTime);
					// Runs on the thread handling the HTTP request (logged as threadId); the
					// elapsedMs logged next covers both parsing and this UI call.
					_server.UI.ScrollToTime(startTime);
					Log.Debug("REQ reqId={0} UI.ScrollToTime returned. elapsedMs={1}", reqId, sw.ElapsedMilliseconds);

					RespondOK(request);
					Log.Info("REQ END reqId={0} endpoint=/showtime status=OK elapsedMs={1}", reqId, sw.ElapsedMilliseconds);
				}
				catch (Exception ex)
				{
					// Any failure, from parsing or from the UI, becomes an Error XML response
					// carrying the exception message; the raw query value is logged for diagnosis.
					Log.Error(ex, "REQ END reqId={0} endpoint=/showtime status=ERROR time={1} elapsedMs={2}", reqId, timeString, sw.ElapsedMilliseconds);
					RespondError(request, "Error processing request: " + ex.Message);
				}
			}
		}

		private class AddToListFile:RequestBase
		{
			public AddToListFile (PlanBrowserDirectory directory, PlanBrowserServer Server) : base (directory, Server)
			{
				Log.Debug("AddToListFile CTOR.");
			}

			public override void OnFileRequested (HttpRequest request, IDirectory directory)
			{
				int reqId = NextRequestId();
				var sw = Stopwatch.StartNew();
				int threadId = Thread.CurrentThread.ManagedThreadId;
				string idString = request.Query["id"];

				Log.Info("REQ START reqId={0} endpoint=/addtolist threadId={1} id={2}", reqId, threadId, idString);
				try
				{
					// int.Parse throws ArgumentNullException for null, FormatException for
					// non-numeric text and OverflowException outside the int range; each ends in
					// the catch below.
					int StavkaID = int.Parse(idString);

					Log.Debug("REQ reqId={0} parsed stavkaID={1}. Calling UI.MarkAdded...", reqId, StavkaID);
					_server.UI.MarkAdded(StavkaID);
					Log.Debug("REQ reqId={0} UI.MarkAdded returned. elapsedMs={1}", reqId, sw.ElapsedMilliseconds);

					RespondOK(request);
					Log.Info("REQ END reqId={0} endpoint=/addtolist status=OK elapsedMs={1}", reqId, sw.ElapsedMilliseconds);
				}
				catch (Exception ex)
				{
					Log.Error(ex, "REQ END reqId={0} endpoint=/addtolist status=ERROR id={1} elapsedMs={2}", reqId, idString, sw.ElapsedMilliseconds);
					RespondError(request, "Error processing request: " + ex.Message);
				}
			}
		}

		private class PlaybackFile : RequestBase
		{
			public PlaybackFile(PlanBrowserDirectory directory, PlanBrowserServer Server) : base(directory, Server)
			{
				Log.Debug("PlaybackFile CTOR.");
			}

			public override void OnFileRequested(HttpRequest request, IDirectory directory)
			{
				int reqId = NextRequestId();
				var sw = Stopwatch.StartNew();
				int threadId = Thread.CurrentThread.ManagedThreadId;
				string idString = request.Query["id"];
				string timeString = request.Query["time"];

				Log.Info("REQ START reqId={0} endpoint=/playback threadId={1} id={2} time={3}", reqId, threadId, idString, timeString);
				try
				{
					int StavkaID = int.Parse(idString);
					// Both parameters are parsed before the UI is touched, so a bad time leaves
					// MarkPlayed uncalled even when the id is valid.
					DateTime time = ParseQueryDateTime(timeString);

					Log.Debug("REQ reqId={0} parsed stavkaID={1} startTime={2}. Calling UI.MarkPlayed...", reqId, StavkaID, time);
					_server.UI.MarkPlayed(StavkaID, time);
					Log.Debug("REQ reqId={0} UI.MarkPlayed returned. elapsedMs={1}", reqId, sw.ElapsedMilliseconds);

					RespondOK(request);
					Log.Info("REQ END reqId={0} endpoint=/playback status=OK elapsedMs={1}", reqId, sw.ElapsedMilliseconds);
				}
				catch (Exception ex)
				{
					Log.Error(ex, "REQ END reqId={0} endpoint=/playback status=ERROR id={1} time={2} elapsedMs={3}", reqId, idString, timeString, sw.ElapsedMilliseconds);
					RespondError(request, "Error processing request: " + ex.Message);
				}
			}
		}

		private class DeleteFromList:RequestBase
		{
			public DeleteFromList (PlanBrowserDirectory directory, PlanBrowserServer Server) : base (directory, Server)
			{
				Log.Debug("DeleteFromList CTOR.");
			}

			public override void OnFileRequested (HttpRequest request, IDirectory directory)
			{
				int reqId = NextRequestId();
				var sw = Stopwatch.StartNew();
				int threadId = Thread.CurrentThread.ManagedThreadId;
				string idString = request.Query["id"];

				Log.Info("REQ START reqId={0} endpoint=/deletefromlist threadId={1} id={2}", reqId, threadId, idString);
				try
				{
					
					int StavkaID = int.Parse(idString);

					Log.Debug("REQ reqId={0} parsed stavkaID={1}. Calling UI.MarkDeleted...", reqId, StavkaID);
					_server.UI.MarkDeleted(StavkaID);
					Log.Debug("REQ reqId={0} UI.MarkDeleted returned. elapsedMs={1}", reqId, sw.ElapsedMilliseconds);

					RespondOK(request);
					Log.Info("REQ END reqId={0} endpoint=/deletefromlist status=OK elapsedMs={1}", reqId, sw.ElapsedMilliseconds);
				}
				catch (Exception ex)
				{
					Log.Error(ex, "REQ END reqId={0} endpoint=/deletefromlist status=ERROR id={1} elapsedMs={2}", reqId, idString, sw.ElapsedMilliseconds);
					RespondError(request, "Error processing request: " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Shared base of the four handlers: it keeps the parent directory and the server, and
		/// provides the date parser and the two XML responses that every OnFileRequested ends with.
		/// </summary>
		private abstract class RequestBase:IFile
		{
			private IDirectory parent;
			protected PlanBrowserServer _server;

			public abstract void OnFileRequested(HttpRequest request,IDirectory directory);

			protected DateTime ParseQueryDateTime(string DateTimeString)
			{
				if (string.IsNullOrEmpty(DateTimeString))
				{
					throw new ArgumentNullException("DateTimeString", "DateTimeString cannot be null or empty.");
				}
				// Expects six dot-separated numbers in the order year, month, day, hour, minute,
				// second; any other count throws FormatException.
				string[] parts = DateTimeString.Split(new char[] { '.' });

				if (6 != parts.Length)
				{
					throw new FormatException("DateTimeString is not in 'yyyy.MM.dd.HH.mm.ss' format.");
				}

				// int.Parse accepts leading zeros, so one- or two-digit fields both work.
				// Out-of-range values such as month 13 make the DateTime constructor throw
				// ArgumentOutOfRangeException. The result has DateTimeKind.Unspecified.
				return new DateTime(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]), int.Parse(parts[4]), int.Parse(parts[5]));
			}

			public RequestBase (PlanBrowserDirectory directory, PlanBrowserServer Server)
			{
				parent = directory;
				_server = Server;
			}

			protected void RespondOK (HttpRequest request)
			{
				request.Response.ContentType = ContentTypes.GetExtensionType(".xml");
				// A new MemoryStream replaces any earlier content, so the response body holds only
				// this document.
				request.Response.ResponseContent = new MemoryStream();
				StreamWriter sr = new StreamWriter(request.Response.ResponseContent);

				//Otvaranje XML dokumenta
				XmlDocument doc = new XmlDocument();
				// The document is just an empty root element named OK; WriteContentTo writes only
				// the nodes present, so no XML declaration is emitted.
				XmlElement result_element = doc.CreateElement("OK");
				doc.AppendChild(result_element);

				XmlTextWriter writer = new XmlTextWriter(sr);
				doc.WriteContentTo(writer);
				// Flushing moves the buffered text into the MemoryStream; the writer is not
				// disposed, since that would close the stream the response still needs.
				sr.Flush();
			}

			protected void RespondError (HttpRequest request, string errorMessage)
			{
				request.Response.ContentType = ContentTypes.GetExtensionType(".xml");
				request.Response.ResponseContent = new MemoryStream();
				StreamWriter sr = new StreamWriter(request.Response.ResponseContent);

				// Otvaranje XML dokumenta
				XmlDocument doc = new XmlDocument();
				XmlElement result_element = doc.CreateElement("Error");
				// InnerText escapes characters such as < and &, so any exception message still
				// yields well-formed XML.
				result_element.InnerText = errorMessage;
				doc.AppendChild(result_element);

				XmlTextWriter writer = new XmlTextWriter(sr);
				doc.WriteContentTo(writer);
				sr.Flush();
			}


		#region IFile Members
			
			public string ContentType
			{
				get { return ContentTypes.GetExtensionType(".xml"); }
			}
			
			public string Name
			{
				// Every handler reports an empty name and an XML content type, whatever the
				// request.
				get { return ""; }
			}
			
			/// <summary>
			/// Returns the PlanBrowserDirectory passed to the constructor, which is the one that
			/// created this handler.
			/// </summary>
			public IDirectory Parent
			{
				get { return parent; }
			}
		
		#endregion
			
			public void Dispose ()
			{ }
		}
	}
}
