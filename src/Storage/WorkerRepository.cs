/*
 * Tracks running workers so shutdown can stop them. StopWorkOnShutdown blocks further Adds, asks
 * each worker to stop, waits up to five seconds for the list to empty through Remove, then aborts
 * any workers still listed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Carbon.Classes.ManageableWorker;

namespace Carbon.Storage
{
  public class WorkerRepository
  {
    readonly List<ManageableWorker> Workers;

    public WorkerRepository()
    {
      ShuttingDown = false;
      Workers = new List<ManageableWorker>();
    }

    bool ShuttingDown { get; set; }

    public void Add(ManageableWorker worker)
    {
      if (!ShuttingDown)
      {
        lock (Workers)
        {
          Workers.Add(worker);
        }
      }
    }

    public void Remove(ManageableWorker worker)
    {
      lock (Workers)
      {
        Workers.Remove(worker);
      }
    }

    public void StopWorkOnShutdown()
    {
      ShuttingDown = true;

      // Walks backwards so the remaining indices stay valid if a Stop call removes its worker.
      for (int i = Workers.Count - 1; i >= 0; i--)
      {
        Workers[i].Stop();
      }

      var watch = new Stopwatch();
      watch.Start();

      // Busy-waits, and only Remove calls can empty the list before the 5000 ms limit.
      while (Workers.Count != 0 && watch.ElapsedMilliseconds < 5000)
      {
      }

      watch.Stop();

      if (Workers.Count > 0)
      {
        for (int i = Workers.Count - 1; i >= 0; i--)
        {
          try
          {
            // Exceptions from Abort are ignored, so one failing worker does not keep the others
            // from being aborted.
            Workers[i].Abort();
          }
          catch (Exception)
          {
          }
        }
      }
    }
  }
}
