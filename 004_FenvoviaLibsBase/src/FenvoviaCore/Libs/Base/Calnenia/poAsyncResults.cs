/*
 * Defines serializable records that describe asynchronous operations, their handles and their
 * results, a client-side poller that watches an operation's pin on the server, and a log entry
 * type for actions. A poAsyncClientPinHandleBase subclass is built with an app context and a
 * poAsyncHandle, then Run starts a timer that keeps asking IpoAsyncManagerClient for the pin
 * status of that handle. When the status says the operation is released, polling stops and the
 * subclass's Invoke runs. Polling slows down over time and gives up after five minutes.
 * poActionLoggerItem holds a message and a signature, with equality-style comparison, cloning and
 * an icon resolved by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Reflection;

using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base {
  /// <summary>
  /// Plain serializable record of an asynchronous operation; strings start as null, both dates as
  /// DateTime.MinValue and the numeric fields as zero until a caller sets them.
  /// </summary>
  [Serializable()]
  public class poAsyncStorageItem {
    /// <summary>
    /// Identificativo univoco dell'operazione asincrona
    /// </summary>
    public string ID { get; set; } = null;
    /// <summary>
    /// Handle dell'operazione asincrona
    /// </summary>
    public string AsyncHandle { get; set; } = null;
    /// <summary>
    /// Utente
    /// </summary>
    public string UsrsID { get; set; } = null;
    /// <summary>
    /// Descrizione operazione
    /// </summary>
    public string Description { get; set; } = null;
    /// <summary>
    /// Inizio elaborazione
    /// </summary>
    public DateTime Start { get; set; } = DateTime.MinValue;
    /// <summary>
    /// Fine elaborazione
    /// </summary>
    public DateTime End { get; set; } = DateTime.MinValue;
    /// <summary>
    /// Tipo
    /// </summary>
    public string Kind { get; set; } = null;
    /// <summary>
    /// Status
    /// </summary>
    public short Status { get; set; } = 0;
    /// <summary>
    /// Size
    /// </summary>
    public long Size { get; set; } = 0;
    /// <summary>
    /// Completed
    /// </summary>
    public short Completed { get; set; } = 0;
    /// <summary>
    /// WorkArea
    /// </summary>
    public string WorkArea { get; set; } = null;
  }

  [Serializable()]
  public class poAsyncHandle {
    /// <summary>
    /// Identificativo dell'handle
    /// </summary>
    public string ID { get; private set; } = null;
    /// <summary>
    /// Sessione
    /// </summary>
    public string SessionID { get; private set; } = null;
    /// <summary>
    /// Descrizione operazione
    /// </summary>
    public string Description { get; set; } = null;
    /// <summary>
    /// Inizio elaborazione
    /// </summary>
    public DateTime Start { get; private set; } = DateTime.MinValue;
    /// <summary>
    /// Status operazione
    /// </summary>
    public poAsyncStatus Status { get; set; }

    /// <summary>
    /// Each handle gets a new GUID string as its ID, the local time as Start and starts in the
    /// Executing status; only Description and Status can be changed later.
    /// </summary>
    public poAsyncHandle(string sessionID) {
      this.ID = Guid.NewGuid().ToString();
      this.SessionID = sessionID;
      this.Start = DateTime.Now;
      this.Status = poAsyncStatus.Executing;
    }

  }

  [Serializable()]
  public class poAsyncResult {
    /// <summary>
    /// Indica se il risultato è di sistema
    /// </summary>
    public bool IsSystem { get; set; } = false;
    /// <summary>
    /// NamedArgs
    /// </summary>
    public Dictionary<string, object> NamedArgs { get; set; } = null;
    /// <summary>
    /// Versione
    /// </summary>
    public int Version { get; set; }
    /// <summary>
    /// Viewer preferenziale per il risultato
    /// </summary>
    public poAsyncResultViewer Viewer { get; set; } = null;

    /// <summary>
    /// Replaces the null initializer so NamedArgs is always an empty dictionary for a newly built
    /// result, and sets Version to 1.
    /// </summary>
    public poAsyncResult() {
      this.NamedArgs = new Dictionary<string, object>();
      this.Version = 1;
    }
  }

  /// <summary>
  /// Bridger utilizzato per l'aggancio del viewer
  /// </summary>
  [Serializable()]
  public abstract class poAsyncResultViewer {
    public abstract void Show(IpoAppContext appContext, poAsyncResult result);
  }

  /// <summary>
  /// Utilizzato sul lato client durante l'operazione asincrona
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public abstract class poAsyncClientPinHandleBase {
    /// <summary>
    /// The timer is set to null by internalStop, and waitProc uses that null to tell that
    /// monitoring has ended.
    /// </summary>
    private Timer waitTm = null;
    private DateTime waitStartTm;
    /// <summary>
    /// Set before the timer is torn down, so any tick that is already queued returns at once
    /// instead of polling again.
    /// </summary>
    private bool stopWTm = false;
    /// <summary>
    /// Contesto applicativo
    /// </summary>
    protected IpoAppContext AppContext { get; private set; } = null;
    /// <summary>
    /// Async Handle
    /// </summary>
    protected poAsyncHandle AsyncHandle { get; private set; } = null;
    /// <summary>
    /// Eseguito quando il server sblocca il pin dell'operazione.
    /// </summary>
    protected abstract void Invoke();

    public poAsyncClientPinHandleBase(IpoAppContext appContext, poAsyncHandle asyncHandle) {
      this.AppContext = appContext;
      this.AsyncHandle = asyncHandle;
    }

    /// <summary>
    /// The due time of zero makes the first status check run straight away; later checks follow
    /// every 2 seconds until waitProc changes the period.
    /// </summary>
    public void Run() {
      // Avvia il ciclo di controllo del server
      this.waitStartTm = DateTime.Now;
      this.waitTm = new Timer(new TimerCallback(this.waitProc), null, TimeSpan.FromSeconds(0), TimeSpan.FromSeconds(2));
    }

    /// <summary>
    /// Chiamato dalla procedura di monitoraggio
    /// </summary>
    private void waitProc(Object a) {
      if (this.stopWTm) return;
      // Pin status 0 ends monitoring without Invoke, and 2 ends it and then calls Invoke; any
      // other value keeps polling.
      try {
        // Controlla il pin del server
        switch (this.AppContext.GetService<IpoAsyncManagerClient>().GetPinStatus(this.AsyncHandle)) {
          case 0:
            this.internalStop();
            break;
          case 2:
            this.internalStop();
            this.Invoke();
            break;
        }
        // Skips rescheduling when a case above has already stopped the timer. Otherwise the period
        // depends on elapsed time: 2s in the first minute, then 5s up to 3 minutes, then 20s up to
        // 5 minutes, after which monitoring stops without Invoke. For example, a tick at 4 minutes
        // sets 20s.
        if (this.waitTm == null) return;
        // Cicla ogni 2 secondi per 1 minuto
        if ((DateTime.Now - this.waitStartTm) > TimeSpan.FromMinutes(5)) {
          this.internalStop();
        } else if ((DateTime.Now - this.waitStartTm) > TimeSpan.FromMinutes(3)) {
          this.waitTm.Change(TimeSpan.FromSeconds(20), TimeSpan.FromSeconds(20));
        } else if ((DateTime.Now - this.waitStartTm) > TimeSpan.FromMinutes(1)) {
          this.waitTm.Change(TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(5));
        }
      } catch (Exception ex) {
        // Any failure from the service lookup, the status check or Invoke stops monitoring, and a
        // failure while stopping is also swallowed.
        poSys.SilentException(ex);
        try {
          this.internalStop();
        } catch (Exception ex1) {
          poSys.SilentException(ex1);
        }
      }
    }
    /// <summary>
    /// Chiude il monitoraggio
    /// </summary>
    private void internalStop() {
      // The flag goes first, so callbacks that are already in flight return early.
      this.stopWTm = true;
      if (this.waitTm != null) {
        Timer tm = this.waitTm;
        // Clearing the field before disposal means a second call, or the rest of waitProc, sees
        // that the timer is gone and does not touch it.
        this.waitTm = null;
        // Timer.Dispose(WaitHandle) signals only after every running callback has finished. This
        // method is itself called from a callback, so waiting for that signal on the current
        // thread would wait on itself; the wait is therefore moved to a separate task.
        poSys.RunTask(delegate () {
          try {
            using (ManualResetEvent signal = new ManualResetEvent(false)) {
              tm.Dispose(signal);
              signal.WaitOne();
            }
            tm = null;
          } catch (Exception ex) {
            poSys.SilentException(ex);
          }
        });
      }
    }

  }

  [Serializable()]
  public class poActionLoggerItem : IComparable, ICloneable {
    /// <summary>
    /// Cached after the first lookup, and shared by all instances.
    /// </summary>
    private static MethodInfo resizeBitmapMethod = null;

    public poActionLoggerItemKind Kind { get; set; } = poActionLoggerItemKind.Information;
    public int Order { get; internal set; }
    public string Message { get; set; } = null;
    public string Singature { get; set; } = null;

    /// <summary>
    /// Returns an empty string when Message is empty, even if a signature is set; otherwise
    /// "message - signature", or just the message.
    /// </summary>
    public override string ToString() {
      string r = String.Empty;
      if (String.IsNullOrEmpty(this.Message)) return r;
      r = this.Message;
      if (!string.IsNullOrEmpty(this.Singature)) r += " - " + this.Singature;
      return r;
    }

    /// <summary>
    /// Gives 0 when Kind matches and Message and Signature match after trimming and upper-casing,
    /// with both empty counting as a match; otherwise 1. For example, " Disk full" and "DISK FULL"
    /// compare equal. The result is -1 for null or for another type.
    /// </summary>
    public int CompareTo(Object obj) {
      int r = -1;
      if (obj == null || !(obj is poActionLoggerItem)) return r;
      var o = obj as poActionLoggerItem;
      if (o.Kind == this.Kind &&
          ((String.IsNullOrEmpty(o.Message) && String.IsNullOrEmpty(this.Message)) || (!String.IsNullOrEmpty(o.Message) && !String.IsNullOrEmpty(this.Message) && o.Message.Trim().ToUpper().CompareTo(this.Message.Trim().ToUpper()) == 0)) &&
          ((String.IsNullOrEmpty(o.Singature) && String.IsNullOrEmpty(this.Singature)) || (!String.IsNullOrEmpty(o.Singature) && !String.IsNullOrEmpty(this.Singature) &&  o.Singature.Trim().ToUpper().CompareTo(this.Singature.Trim().ToUpper()) == 0))) r = 0;
      else r = 1;
      return r;
    }

    /// <summary>
    /// Copies the four values into a new item, including Order, which outside code cannot set.
    /// </summary>
    public Object Clone() {
      return new poActionLoggerItem() {
        Kind = this.Kind, 
        Order = this.Order, 
        Message = this.Message, 
        Singature = this.Singature
      };
    }

    public System.Drawing.Image KindImage {
      get {
        return getKindImage(this.Kind);
      }
    }

    private static System.Drawing.Image getKindImage(poActionLoggerItemKind kind) {
      // Resolves the ResizeBitmapCache method by type name through poSys.LoadType, then calls it
      // as a static method with a cache key, an image resource and a 16x16 size. Warning and
      // Exception each pick their own image, and every other kind falls back to the information
      // image.
      if (resizeBitmapMethod == null) resizeBitmapMethod = poSys.LoadType("Fenvovia.Libs.UI", "Fenvovia.Libs.UI.poSysUI").GetMethod("ResizeBitmapCache");
      MethodInfo m = resizeBitmapMethod;
      switch (kind) {
        case poActionLoggerItemKind.Warning:
          return (System.Drawing.Image)m.Invoke(null, new object[] {"Warning_PKA340364", Fenvovia.Libs.GlobalResources.poCalneniaResources.Warning_PKA340364, 16, 16 });
        case poActionLoggerItemKind.Exception:
          return (System.Drawing.Image)m.Invoke(null, new object[] {"Error_PKA344565", Fenvovia.Libs.GlobalResources.poCalneniaResources.Error_PKA344565, 16, 16 });
        default:
          return (System.Drawing.Image)m.Invoke(null, new object[] {"Information_PKA040363", Fenvovia.Libs.GlobalResources.poCalneniaResources.Information_PKA040363, 16, 16 });
      }
    }

    /// <summary>
    /// Joins the message and a non-empty signature with a blank line between them; a null message
    /// with a signature yields just the line breaks and the signature.
    /// </summary>
    public String MessageSignature {
      get {
        string r = this.Message;
        if (!String.IsNullOrEmpty(this.Singature)) r += Environment.NewLine + Environment.NewLine + this.Singature;
        return r;
      }
    }

  }

}
