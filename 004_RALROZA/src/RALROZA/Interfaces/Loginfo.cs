/*
 * Collects timing and size samples per table and action and renders them as a text report.
 * LogValue receives each sample as minutes, seconds and milliseconds plus a size; it updates the
 * slowest and fastest sample per table, then adds the sample to running totals and counts per
 * action. GetDiagnostics walks the totals for the download, store and decypher actions,
 * normalizing times, scaling sizes by powers of 1024, and prints averages, minimums and maximums.
 * All state sits in static dictionaries, so every caller shares it whether or not it goes through
 * Instance.
 */
using System.Collections.Generic;
using System.Text;
using System.Timers;

namespace RALROZA.Interfaces
{

    /// <summary>
    /// One timing sample or an accumulated total: the table, the action, a row range, elapsed time
    /// split across three integer fields, and a size.
    /// </summary>
    public class Loginfo
    {
        public RALROZA.Common.TableRef TableOperatingOn { get; set; }
        public DlActions ActionTaken { get; set; }
        public int StartingRow { get; set; }
        public int EndingRow { get; set; }
        public int Minutes { get; set; }
        public int Seconds { get; set; }
        public int MiliSeconds { get; set; }

        public ulong Size { get; set; }

        public Loginfo()
        {
        }
        /// <summary>
        /// Note the parameter order: size comes third, before the row range, unlike the order of
        /// the properties.
        /// </summary>
        public Loginfo(Common.TableRef tableOperatingOn, DlActions actionTaken, ulong size, int startingRow, int endingRow, int minutes, int seconds, int miliSeconds)
        {
            TableOperatingOn = tableOperatingOn;
            ActionTaken = actionTaken;
            StartingRow = startingRow;
            EndingRow = endingRow;
            Minutes = minutes;
            Seconds = seconds;
            MiliSeconds = miliSeconds;
            Size = size;
        }
    }
    /// <summary>
    /// Aggregates Loginfo samples; its dictionaries are static, so the instance handed out by
    /// Instance only gives access to shared state.
    /// </summary>
    public class LogClass
    {

        private static LogClass? log;
        private LogClass()
        {
        }
        /// <summary>
        /// Creates the instance on the first call and returns the same object on later calls.
        /// </summary>
        public static LogClass Instance()
        {
            if (log == null)
            {
                log = new LogClass();

            }
            return log;
        }
        /// <summary>
        /// Slowest sample seen per table, across every action, compared by minutes, then seconds,
        /// then milliseconds.
        /// </summary>
        private static Dictionary<Common.TableRef, Loginfo> _MaxSizes = new Dictionary<Common.TableRef, Loginfo>();
        /// <summary>
        /// Fastest sample seen per table, across every action, compared the same way.
        /// </summary>
        private static Dictionary<Common.TableRef, Loginfo> _MinSizes = new Dictionary<Common.TableRef, Loginfo>();
        /// <summary>
        /// Per-action running sums of time and size per table; only Store, Decypher and
        /// ReqestReceive have inner dictionaries, so LogValue throws KeyNotFoundException for any
        /// other action.
        /// </summary>
        private static Dictionary<DlActions, Dictionary<Common.TableRef, Loginfo>> _RunningTotals = new Dictionary<DlActions, Dictionary<Common.TableRef, Loginfo>>() { { DlActions.Store, new Dictionary<Common.TableRef, Loginfo>() },{DlActions.Decypher , new Dictionary<Common.TableRef, Loginfo>()}, { DlActions.ReqestReceive, new Dictionary<Common.TableRef, Loginfo>()} };
        /// <summary>
        /// Number of samples summed per action and table, kept in step with _RunningTotals so that
        /// GetDiagnostics can divide the totals into averages.
        /// </summary>
        private static Dictionary<DlActions, Dictionary<Common.TableRef, int>> _runningCount = new Dictionary<DlActions, Dictionary<Common.TableRef, int>>() { { DlActions.Store, new Dictionary<Common.TableRef, int>() }, { DlActions.Decypher, new Dictionary<Common.TableRef, int>() }, { DlActions.ReqestReceive, new Dictionary<Common.TableRef, int>() } };
        /// <summary>
        /// Records one sample: updates the per-table max and min, then adds the sample to the
        /// running total and count for its action. The time fields are taken as given and are not
        /// normalized here.
        /// </summary>
        public void LogValue(Common.TableRef TableOperatingOn, DlActions ActionTaken, ulong size, int StartingRow, int EndingRow, int Minutes, int seconds, int miliseconds)
        {

            var ai = new Loginfo(TableOperatingOn, ActionTaken, size, StartingRow, EndingRow, Minutes, seconds, miliseconds);
            #region Max and Min
            // Compares field by field without normalizing: a stored 0 min 59 s loses to a new 1
            // min 0 s because minutes decide first, and an equal time keeps the earlier sample.
            if (_MaxSizes.ContainsKey(TableOperatingOn))
            {
                if (_MaxSizes[TableOperatingOn].Minutes < ai.Minutes)
                {
                    _MaxSizes[TableOperatingOn] = ai;
                }
                else if (_MaxSizes[TableOperatingOn].Minutes == ai.Minutes)
                {
                    if (_MaxSizes[TableOperatingOn].Seconds < ai.Seconds)
                    {
                        _MaxSizes[TableOperatingOn] = ai;
                    }
                    else if (_MaxSizes[TableOperatingOn].Seconds == ai.Seconds)
                    {
                        if (_MaxSizes[TableOperatingOn].MiliSeconds < ai.MiliSeconds)
                        {
                            _MaxSizes[TableOperatingOn] = ai;
                        }
                    }
                }
            }
            else
            {
                _MaxSizes.Add(TableOperatingOn, ai);
            }
            // Mirrors the max logic with > so the smaller time wins; a table's first sample is
            // stored as both its min and its max, as one shared object.
            if (_MinSizes.ContainsKey(TableOperatingOn))
            {
                if (_MinSizes[TableOperatingOn].Minutes > ai.Minutes)
                {
                    _MinSizes[TableOperatingOn] = ai;
                }
                else if (_MinSizes[TableOperatingOn].Minutes == ai.Minutes)
                {
                    if (_MinSizes[TableOperatingOn].Seconds > ai.Seconds)
                    {
                        _MinSizes[TableOperatingOn] = ai;
                    }
                    else if (_MinSizes[TableOperatingOn].Seconds == ai.Seconds)
                    {
                        if (_MinSizes[TableOperatingOn].MiliSeconds > ai.MiliSeconds)
                        {
                            _MinSizes[TableOperatingOn] = ai;
                        }
                    }
                }
            }
            else
            {
                _MinSizes.Add(TableOperatingOn, ai);
            }
            #endregion

            #region Chart
            var currentBlock= _RunningTotals[ai.ActionTaken];
            if(currentBlock.ContainsKey(TableOperatingOn))
            {
                // Fields are added raw, so milliseconds can exceed 999 and seconds can exceed 59
                // until GetDiagnostics normalizes them; StartingRow and EndingRow keep the first
                // sample's values.
                currentBlock[TableOperatingOn].Minutes += ai.Minutes;
                currentBlock[TableOperatingOn].Seconds += ai.Seconds;
                currentBlock[TableOperatingOn].MiliSeconds += ai.MiliSeconds;
                currentBlock[TableOperatingOn].Size += ai.Size;
            }
            else
            {
                // Builds a fresh Loginfo instead of reusing ai: ai may already sit in _MaxSizes or
                // _MinSizes, and the += updates above would otherwise change those recorded
                // extremes too.
                currentBlock.Add(TableOperatingOn, new Loginfo(TableOperatingOn, ActionTaken, size, StartingRow, EndingRow, Minutes, seconds, miliseconds));
            }

            // Counts samples under the same action and table key; a table's first sample starts
            // its count at 1.
            var currentCount = _runningCount[ai.ActionTaken];
            if(currentCount.ContainsKey(TableOperatingOn))
            {
                currentCount[TableOperatingOn]++;
            }
            else
            {
                currentCount.Add(TableOperatingOn, 1);
            }
            #endregion
        
        }
        /// <summary>
        /// Carries overflow upward: whole seconds out of milliseconds, then whole minutes out of
        /// seconds, with minutes left unbounded. Example: 2 min, 75 s, 2500 ms becomes 3 min, 17 s,
        /// 500 ms.
        /// </summary>
        private void TimeShuffle(ref int Minutes, ref int Seconds, ref int Miliseconds)
        {
            Seconds = Seconds + Miliseconds / 1000;
            Miliseconds = Miliseconds % 1000;
            Minutes = Minutes + Seconds / 60;
            Seconds = Seconds % 60;
        }
        /// <summary>
        /// Builds the report. Each section normalizes the stored totals with TimeShuffle and writes
        /// them back into _RunningTotals, so calling it changes the stored fields but not the total
        /// time they add up to.
        /// </summary>
        public string GetDiagnostics()
        {
            StringBuilder? sb = new StringBuilder();
            int totalminutes = 0;
            int totalSeconds = 0;
            int totalMiliSeconds = 0;
            ulong downloadSize = 0;
            int currentminutes = 0;
            int currentSeconds = 0;
            int currentMiliSeconds = 0;
            int Step = 0;
            ulong SizeWork = 0;

            sb.AppendLine("Downloading Totals");
            // Download section: per-table totals for ReqestReceive, each followed by its size
            // scaled to a power of 1024.
            foreach (var log in _RunningTotals[DlActions.ReqestReceive])
            {
                currentminutes = log.Value.Minutes; currentSeconds = log.Value.Seconds; currentMiliSeconds = log.Value.MiliSeconds;

                TimeShuffle(ref currentminutes, ref currentSeconds, ref currentMiliSeconds);
                log.Value.Minutes = currentminutes;
                log.Value.Seconds = currentSeconds;
                log.Value.MiliSeconds = currentMiliSeconds;
                sb.AppendFormat("Download for :{0}, elabsed time : {1} minutes, {2} seconds, {3} miliseconds"
                    , log.Key, log.Value.Minutes, log.Value.Seconds, log.Value.MiliSeconds, log.Value.StartingRow, log.Value.EndingRow);
                // Divides by 1024 while the value is above 1024, truncating each time: 5,000,000
                // gives 4882 and then 4, printed as 4 * 1024^2; exactly 1024 stays at step 0.
                Step = 0;
                SizeWork = log.Value.Size;
                while(SizeWork > 1024)
                {
                    SizeWork /= 1024;
                    Step++;
                }
               sb.AppendFormat(" and downloaded {0} * 1024^{1} bytes\n", SizeWork, Step);

                // The grand totals accumulate raw fields from every table and are normalized only
                // after the section ends.
                totalminutes += log.Value.Minutes;
                totalSeconds += log.Value.Seconds;
                totalMiliSeconds += log.Value.MiliSeconds;
                downloadSize += log.Value.Size;


            }
            // The store section adds into the same grand totals, so the first Total Sums line
            // covers download plus store time and size.
            sb.AppendLine("Storing Totals");
            foreach (var log in _RunningTotals[DlActions.Store])
            {
                currentminutes = log.Value.Minutes; currentSeconds = log.Value.Seconds; currentMiliSeconds = log.Value.MiliSeconds;

                TimeShuffle(ref currentminutes, ref currentSeconds, ref currentMiliSeconds);
                log.Value.Minutes = currentminutes;
                log.Value.Seconds = currentSeconds;
                log.Value.MiliSeconds = currentMiliSeconds;
                sb.AppendFormat("Storing for :{0} , elabsed time : {1} minutes, {2} seconds, {3} miliseconds \n", log.Key.ToString(), log.Value.Minutes, log.Value.Seconds, log.Value.MiliSeconds);

                totalminutes += log.Value.Minutes;
                totalSeconds += log.Value.Seconds;
                totalMiliSeconds += log.Value.MiliSeconds;
                downloadSize += log.Value.Size;
            }
            TimeShuffle(ref totalminutes, ref totalSeconds, ref totalMiliSeconds);
            sb.AppendFormat("Total Sums, Elapsed Time {0} minutes, {1} seconds, {2} miliseconds", totalminutes, totalSeconds, totalMiliSeconds);
            Step = 0;
            SizeWork = downloadSize;
            while (SizeWork > 1024)
            {
                SizeWork /= 1024;
                Step++;
            }
            sb.AppendFormat(" and downloaded {0} * 1024^{1}\n\n\n\n", SizeWork, Step);

            // Decypher totals are printed under the Indexing heading; they feed the same grand
            // totals, so the second Total Sums line is cumulative over all three actions.
            sb.AppendLine("Indexing Totals");
            foreach (var log in _RunningTotals[DlActions.Decypher])
            {
                currentminutes = log.Value.Minutes; currentSeconds = log.Value.Seconds; currentMiliSeconds = log.Value.MiliSeconds;

                TimeShuffle(ref currentminutes, ref currentSeconds, ref currentMiliSeconds);
                log.Value.Minutes = currentminutes;
                log.Value.Seconds = currentSeconds;
                log.Value.MiliSeconds = currentMiliSeconds;
                sb.AppendFormat("Storing for :{0} , elabsed time : {1} minutes, {2} seconds, {3} miliseconds \n", log.Key.ToString(), log.Value.Minutes, log.Value.Seconds, log.Value.MiliSeconds);

                totalminutes += log.Value.Minutes;
                totalSeconds += log.Value.Seconds;
                totalMiliSeconds += log.Value.MiliSeconds;
                downloadSize += log.Value.Size;
            }
            // The totals were shuffled once already and have grown since; shuffling again carries
            // the new overflow.
            TimeShuffle(ref totalminutes, ref totalSeconds, ref totalMiliSeconds);
            sb.AppendFormat("Total Sums, Elapsed Time {0} minutes, {1} seconds, {2} miliseconds", totalminutes, totalSeconds, totalMiliSeconds);
            Step = 0;
            SizeWork = downloadSize;
            while (SizeWork > 1024)
            {
                SizeWork /= 1024;
                Step++;
            }
            sb.AppendFormat(" and downloaded {0} * 1024^{1}\n\n\n\n", SizeWork, Step);


            sb.AppendLine("Average time downloading");
            foreach (var avgData in _RunningTotals[DlActions.ReqestReceive])
            {
                currentminutes = 0; currentSeconds = 0;
                // The average converts the total to milliseconds and divides by the sample count
                // using integer division, then splits the result back. Example: 1 min 30 s over 4
                // samples is 90000 / 4 = 22500 ms, printed as 0 min 22 s 500 ms.
                currentMiliSeconds = (avgData.Value.MiliSeconds + 1000 * avgData.Value.Seconds + 60000 * avgData.Value.Minutes) / _runningCount[DlActions.ReqestReceive][avgData.Key];
                TimeShuffle(ref currentminutes, ref currentSeconds, ref currentMiliSeconds);
                // The size shown is the summed total, not an average, and the row range is the
                // first sample's.
                sb.AppendFormat("Download for :{0} [{5}-{6}], elabsed time : {1} minutes, {2} seconds, {3} miliseconds and download size ({4}) \n", avgData.Key, currentminutes, currentSeconds, currentMiliSeconds, avgData.Value.Size, avgData.Value.StartingRow, avgData.Value.EndingRow);
            }
            sb.AppendLine("Average time storing");
            // Store averages use the same arithmetic; no average section is printed for Decypher.
            foreach (var avgData in _RunningTotals[DlActions.Store])
            {
                currentminutes = 0; currentSeconds = 0;
                currentMiliSeconds = (avgData.Value.MiliSeconds + 1000 * avgData.Value.Seconds + 60000 * avgData.Value.Minutes) / _runningCount[DlActions.Store][avgData.Key];
                TimeShuffle(ref currentminutes, ref currentSeconds, ref currentMiliSeconds);
                sb.AppendFormat("Download for :{0}, elabsed time : {1} minutes, {2} seconds, {3} miliseconds \n", avgData.Key, currentminutes, currentSeconds, currentMiliSeconds);
            }
            


            // Fastest and slowest single samples per table, drawn from any action and printed
            // exactly as they were logged.
            sb.AppendLine("Min time");
            foreach (var min in _MinSizes)
            {
                    sb.AppendFormat("Download for :{0} [{5}-{6}], elabsed time : {1} minutes, {2} seconds, {3} miliseconds  and download size ({4})\n", min.Key, min.Value.Minutes, min.Value.Seconds, min.Value.MiliSeconds, min.Value.Size, min.Value.StartingRow, min.Value.EndingRow);
            }
            sb.AppendLine("Max time");
            foreach (var max in _MaxSizes)
            {
                    sb.AppendFormat("Download for :{0} [{5}-{6}], elabsed time : {1} minutes, {2} seconds, {3} miliseconds and download size ({4}) \n", max.Key, max.Value.Minutes, max.Value.Seconds, max.Value.MiliSeconds, max.Value.Size, max.Value.StartingRow , max.Value.EndingRow);
            }
            return sb.ToString();
        }
    }
}
