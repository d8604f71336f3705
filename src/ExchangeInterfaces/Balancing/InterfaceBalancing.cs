/*
 * Adapts the receive timeout, send timeout and request interval for one source from recent
 * history. Callers report each timeout through AddTimeout, which immediately raises the matching
 * value by one step up to its cap and empties the duration history. Each successful exchange is
 * reported through AddDuration. GetBalancedValues first purges old entries, then lowers each value
 * by at most one step when at least 50 recent durations show headroom, and returns the current
 * values. Timeouts and durations sit in separate lists, each guarded by its own lock, and the
 * adjusted values change only under the timeout lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Carbon.ExchangeInterfaces.Balancing
{
    public class InterfaceBalancing
    {
        /// <summary>
        /// String identification for the source
        /// e.g. 74
        /// </summary>
        string source = string.Empty;

        /// <summary>
        /// in Seconds
        /// </summary>
        int max_age = 300;

        /// <summary>
        /// in Milliseconds
        /// </summary>
        int initial_receive_timeout = 1550;

        /// <summary>
        /// variable receive timeout
        /// - 550 ms steps upwards
        /// - 550 ms steps downwards
        /// </summary>
        int return_receive_timeout = 1550;

        /// <summary>
        /// in Milliseconds
        /// default time is 1000 ms
        /// </summary>
        int initial_send_timeout = 1000;

        /// <summary>
        /// variable send timeout
        /// - max 5 seconds
        /// - 500 ms steps upwards
        /// - 500 ms steps downwards
        /// </summary>
        int return_send_timeout = 1000;

        /// <summary>
        /// in Milliseconds
        /// default time is 250ms
        /// </summary>
        int initial_interval = 250;

        /// <summary>
        /// variable interval
        /// - max 2s
        /// - 250ms steps upwards
        /// - 250 ms steps downwards
        /// </summary>
        int return_interval = 250;

        /// <summary>
        /// Number of durations of a kind needed before GetBalancedValues may lower the values
        /// driven by that kind; since AddTimeout clears the durations, 50 new ones must arrive
        /// after every timeout.
        /// </summary>
        const int min_durations_count = 50;

        const int min_receive_timeout = 1550;
        /// <summary>
        /// Reached from 1550 in exactly 16 receive steps of 550 ms: 1550 + 16 × 550 = 10350.
        /// </summary>
        const int max_receive_timeout = 10350;
        const int receive_increment = 550;

        const int min_send_timeout = 1000;
        /// <summary>
        /// 1000 + 8 × 500 = 5000, so eight send timeouts take the send timeout from the default to
        /// its cap.
        /// </summary>
        const int max_send_timeout = 5000;
        const int send_increment = 500;

        const int min_interval = 250;
        /// <summary>
        /// 250 + 7 × 250 = 2000; with one interval step per fifth stored send timeout, reaching the
        /// cap from the default takes at least 35 stored send timeouts.
        /// </summary>
        const int max_interval = 2000;
        const int interval_increment = 250;

        /// <summary>
        /// Shared by both lists in Purge; starting at DateTime.MinValue makes the first Purge call
        /// filter any list that has entries.
        /// </summary>
        DateTime lastPurge = DateTime.MinValue;

        List<BalancingTimeoutObject> balancingTimeoutObjects = new List<BalancingTimeoutObject>();
        object lockobject_balancingTimeoutObjects = new object();

        List<BalancingDurationObject> balancingDurationObjects = new List<BalancingDurationObject>();
        object lockobject_balancingDurationObjects = new object();

        Stopwatch sw_purge = new Stopwatch();
        Stopwatch sw_getvalues = new Stopwatch();

        public delegate void WriteInterfaceLog(string MyMethod, string myLog);
        /// <summary>
        /// Raised while the caller's lock is held in AddTimeout and AddDuration, so a handler runs
        /// inside that lock.
        /// </summary>
        public event WriteInterfaceLog myWriteInterfaceLog;

        /// <summary>
        /// The given timeouts and interval become both the baseline that the enhanced log compares
        /// against and the starting adjustable values. They are not checked against the min and max
        /// constants; only each later step is.
        /// </summary>
        public InterfaceBalancing(string _source, int _max_age, int _receive_timeout, int _send_timeout, int _interval)
        {
            source = _source;
            max_age = _max_age;

            initial_receive_timeout = _receive_timeout;
            initial_send_timeout = _send_timeout;
            initial_interval = _interval;

            return_receive_timeout = _receive_timeout;
            return_send_timeout = _send_timeout;
            return_interval = _interval;
        }

        public void AddTimeout(BalancingTimeoutObject.Type type)
        {
            lock (lockobject_balancingTimeoutObjects)
            {
                // Starts at 1 so the count includes the timeout being added; with four stored Send
                // timeouts it is 5, and the interval goes up one step.
                int timeout_count = 1;
                foreach (BalancingTimeoutObject btoL in balancingTimeoutObjects)
                {
                    if (btoL.BalancingType == type)
                    {
                        timeout_count++;
                    }
                }

                switch (type)
                {
                    case BalancingTimeoutObject.Type.Receive:
                        // A step that would pass the cap is skipped entirely: at 10000 ms, 10000 +
                        // 550 = 10550 exceeds 10350, so the value stays at 10000.
                        if (return_receive_timeout + receive_increment <= max_receive_timeout)
                        {
                            return_receive_timeout += receive_increment;
                        }
                        break;

                    case BalancingTimeoutObject.Type.Send:
                        if (return_send_timeout + send_increment <= max_send_timeout)
                        {
                            return_send_timeout += send_increment;
                        }

                        if (timeout_count % 5 == 0)
                        {
                            if (return_interval + interval_increment <= max_interval)
                            {
                                return_interval += interval_increment;
                            }
                        }
                        break;

                    // Initialized timeouts are logged as unsupported, and the return skips both
                    // storing the object and clearing the durations below.
                    default:
                        Logger.ErrorLogging.GetInstance().WriteLogMessage(source + ":InterfaceBalancing:AddTimeoutException", string.Format("Addition of type {0} is not supported.", type));
                        return;
                }                

                balancingTimeoutObjects.Add(new BalancingTimeoutObject(type));

                if (myWriteInterfaceLog != null)
                {
                    myWriteInterfaceLog(source + ":InterfaceBalancing:AddTimeout", string.Format("Added {0} Timeout object", type));
                }
            }

            lock (lockobject_balancingDurationObjects)
            {
                // Any timeout discards the duration history, so a value just raised cannot be
                // lowered again until 50 fresh durations are collected.
                balancingDurationObjects.Clear();
            }
        }

        public void AddDuration(BalancingDurationObject.Type type, long duration)
        {
            lock (lockobject_balancingDurationObjects)
            {
                // Only Receive and Send durations are kept; Initialized is logged as unsupported
                // and dropped.
                switch (type)
                {
                    case BalancingDurationObject.Type.Receive:
                    case BalancingDurationObject.Type.Send:
                        balancingDurationObjects.Add(new BalancingDurationObject(type, duration));
                        if (myWriteInterfaceLog != null)
                        {
                            myWriteInterfaceLog(source + ":InterfaceBalancing:AddDuration", string.Format("Added {0} Duration object with {1} ms", type, duration));
                        }
                        break;

                    default:
                        Logger.ErrorLogging.GetInstance().WriteLogMessage(source + ":InterfaceBalancing:AddDurationException", string.Format("Addition of type {0} is not supported.", type));
                        return;
                }
            }
        }

        public void GetBalancedValues(out int _receive_timeout, out int _send_timeout, out int _interval)
        {
            // Purge runs first, but it filters only when more than max_age seconds have passed
            // since its last filtering, so entries somewhat older than max_age can still be
            // counted below.
            Purge();
            sw_getvalues.Start();

            int receive_timeout_count = 0;
            long receive_timeout_max_duration = 0;
            int send_timeout_count = 0;
            long send_timeout_max_duration = 0;
            
            // Always calculate a new becauae processing can take longer than MAX_AGE

            lock (lockobject_balancingDurationObjects)
            {
                // Collects, per kind, the number of durations and the longest one; that maximum is
                // the floor that any lowered value must stay above.
                foreach (BalancingDurationObject bdoL in balancingDurationObjects)
                {
                    switch (bdoL.BalancingType)
                    {
                        case BalancingDurationObject.Type.Receive:
                            receive_timeout_count++;
                            receive_timeout_max_duration = bdoL.Duration <= receive_timeout_max_duration ? receive_timeout_max_duration : bdoL.Duration;
                            break;

                        case BalancingDurationObject.Type.Send:
                            send_timeout_count++;
                            send_timeout_max_duration = bdoL.Duration <= send_timeout_max_duration ? send_timeout_max_duration : bdoL.Duration;
                            break;
                    }
                }
            }

            // These timeout counts only feed the log messages; they do not affect the adjusted
            // values.
            int receive_timeout_timeout_count = 0;
            int send_timeout_timeout_count = 0;

            lock (lockobject_balancingTimeoutObjects)
            {
                foreach (BalancingTimeoutObject btoL in balancingTimeoutObjects)
                {
                    switch (btoL.BalancingType)
                    {
                        case BalancingTimeoutObject.Type.Receive:
                            receive_timeout_timeout_count++;
                            break;

                        case BalancingTimeoutObject.Type.Send:
                            send_timeout_timeout_count++;
                            break;
                    }
                }
            }

            // The values are changed under the lock that AddTimeout raises them under.
            lock (lockobject_balancingTimeoutObjects)
            {
                // Example: 60 receive durations with a longest of 1800 ms and a current timeout of
                // 2650 ms give 2100 > 1800 and 2100 >= 1550, so the timeout drops to 2100. On the
                // next call 1550 is not above 1800, so it stays.
                if (receive_timeout_count >= min_durations_count && (return_receive_timeout - receive_increment) > receive_timeout_max_duration && (return_receive_timeout - receive_increment) >= min_receive_timeout)
                {
                    return_receive_timeout -= receive_increment;
                }

                // The send timeout follows the same rule against the longest send duration: 1500
                // ms minus 500 gives 1000, which is allowed only if the longest send took under
                // 1000 ms.
                if (send_timeout_count >= min_durations_count && (return_send_timeout - send_increment) > send_timeout_max_duration && (return_send_timeout - send_increment) >= min_send_timeout)
                {
                    return_send_timeout -= send_increment;
                }

                // The interval comes down like the timeouts: the lowered interval must stay above
                // the longest recent send duration, and not below 250 ms.
                if (send_timeout_count >= min_durations_count && (return_interval - interval_increment) > send_timeout_max_duration && (return_interval - interval_increment) >= min_interval)
                {
                    return_interval -= interval_increment;
                }

                // The out values are copied inside the lock, so the three values returned come
                // from the same state even if AddTimeout runs concurrently.
                _receive_timeout = return_receive_timeout;
                _send_timeout = return_send_timeout;
                _interval = return_interval;
            }

            sw_getvalues.Stop();
            if (myWriteInterfaceLog != null)
            {
                myWriteInterfaceLog(source + ":InterfaceBalancing:GetBalancedValues", string.Format("RT={0} ST={1} I={2} in {3} ms; RTC={4} STC={5}, RDC={6} SDC={7}", _receive_timeout, _send_timeout, _interval, sw_getvalues.ElapsedMilliseconds, receive_timeout_timeout_count, send_timeout_timeout_count, receive_timeout_count, send_timeout_count));
            }

            // The enhanced log entry is written only when at least one returned value differs from
            // the constructor's baseline.
            if (VO.Classes.PluginManager.HasEnhancedLogging)
            {
                if (_receive_timeout != initial_receive_timeout || _send_timeout != initial_send_timeout || _interval != initial_interval)
                {
                    Logger.ErrorLogging.GetInstance().WriteLogMessage(source + ":InterfaceBalancing:GetBalancedValues", string.Format("RT={0} ST={1} I={2} in {3} ms; RTC={4} STC={5}, RDC={6} SDC={7}", _receive_timeout, _send_timeout, _interval, sw_getvalues.ElapsedMilliseconds, receive_timeout_timeout_count, send_timeout_timeout_count, receive_timeout_count, send_timeout_count));
                }
            }
            // Resetting the stopwatch makes each call's logged time cover only that call.
            sw_getvalues.Reset();
        }

        /// <summary>
        /// Drops timeouts and durations whose timestamp is more than max_age seconds old, but only
        /// when more than max_age seconds have passed since the last filtering. With max_age 300, a
        /// call 200 s after the last filtering leaves both lists as they are, while one at 301 s
        /// filters them.
        /// </summary>
        private void Purge()
        {
            bool isTouched = false;

            lock (lockobject_balancingTimeoutObjects)
            {
                sw_purge.Start();
                // Empty lists are skipped without touching lastPurge.
                int count = balancingTimeoutObjects.Count;
                if (count > 0)
                {
                    TimeSpan now_diff = DateTime.Now - lastPurge;
                    if (now_diff.TotalSeconds > max_age)
                    {
                        List<BalancingTimeoutObject> now_list = new List<BalancingTimeoutObject>();
                        foreach (BalancingTimeoutObject btoL in balancingTimeoutObjects)
                        {
                            now_diff = DateTime.Now - btoL.Timestamp;
                            if (now_diff.TotalSeconds <= max_age)
                            {
                                now_list.Add(btoL);
                            }
                        }
                        // The filtered copy replaces the list reference under the same lock, so
                        // readers that take this lock see either the old list or the new one.
                        balancingTimeoutObjects = now_list;

                        isTouched = true;

                        sw_purge.Stop();
                        if (myWriteInterfaceLog != null)
                        {
                            myWriteInterfaceLog(source + ":InterfaceBalancing:PurgeTimouts", string.Format("{0} items purged in {1} ms; {2} items remained", count - balancingTimeoutObjects.Count, sw_purge.ElapsedMilliseconds, balancingTimeoutObjects.Count));
                        }

                        if (VO.Classes.PluginManager.HasEnhancedLogging)
                        {
                            Logger.ErrorLogging.GetInstance().WriteLogMessage(source + ":InterfaceBalancing:PurgeTimouts", string.Format("{0} items purged in {1} ms; {2} items remained", count - balancingTimeoutObjects.Count, sw_purge.ElapsedMilliseconds, balancingTimeoutObjects.Count));
                        }
                    }
                }
                // The stopwatch is shared with the duration block below and is reset here, so that
                // block times itself from zero.
                sw_purge.Reset();
            }

            lock (lockobject_balancingDurationObjects)
            {
                sw_purge.Start();
                int count = balancingDurationObjects.Count;
                if (count > 0)
                {
                    TimeSpan now_diff = DateTime.Now - lastPurge;

                    if (now_diff.TotalSeconds > max_age)
                    {
                        List<BalancingDurationObject> now_list = new List<BalancingDurationObject>();
                        foreach (BalancingDurationObject bdoL in balancingDurationObjects)
                        {
                            now_diff = DateTime.Now - bdoL.Timestamp;
                            if (now_diff.TotalSeconds <= max_age)
                            {
                                now_list.Add(bdoL);
                            }
                        }
                        balancingDurationObjects = now_list;

                        isTouched = true;

                        sw_purge.Stop();
                        if (myWriteInterfaceLog != null)
                        {
                            myWriteInterfaceLog(source + ":InterfaceBalancing:PurgeDurations", string.Format("{0} items purged in {1} ms; {2} items remained", count - balancingDurationObjects.Count, sw_purge.ElapsedMilliseconds, balancingDurationObjects.Count));
                        }

                        if (VO.Classes.PluginManager.HasEnhancedLogging)
                        {
                            Logger.ErrorLogging.GetInstance().WriteLogMessage(source + ":InterfaceBalancing:PurgeDurations", string.Format("{0} items purged in {1} ms; {2} items remained", count - balancingDurationObjects.Count, sw_purge.ElapsedMilliseconds, balancingDurationObjects.Count));
                        }
                    }
                }

                sw_purge.Reset();
            }

            // lastPurge advances only when at least one list was filtered, so with both lists
            // empty, the next call that finds entries filters at once.
            if (isTouched)
            {
                lastPurge = DateTime.Now;
            }
        }
    }
}
