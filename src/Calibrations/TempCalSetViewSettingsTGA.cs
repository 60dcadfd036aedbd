using System;
using System.Collections.Generic;
using System.IO;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.ThermalGeneral.Analysis;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.ThermalGeneral;


namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
    /// <summary>
    /// Implements IViewSettings interface.
    /// </summary>
    public class TempCalSetViewSettingsTGA : ThermalViewSettingsBase
    {
        public TempCalSetViewSettingsTGA()
          : base(AppViewType.TempCalSetView)
        {
            // Type id used by fast serialization to pick this settings class.
            objTypeId = (short)FastSerializationTypeIds.AppViewTabTempCalSetTGA;
            ShowAvg = true;
            FromFile = false;
        }

        public List<itempCalTGA> CalSet { get; set; } //non-averaged set

        private List<itempCalTGA> avgSet;
        public List<itempCalTGA> AvgSet { get { return avgSet; } }

        public bool ShowAvg { get; set; } // flag driving filtered view

        public void RefreshCalSet()
        {
            // update the set, and pass the results to the ResultsFile
            BuildAverageSet();
            UpdateResults();
        }

        /// <summary>
        /// Rebuild the average set by
        /// 1) assembling points marked UseTemp.  We accept the algorithm that produces most recent values,
        ///     even if a single reading bashes an average value from a series that causes an artificial break in progression
        ///     which confuses the QA process.  
        /// 2) merging each selected point with the full set.
        /// </summary>
        private List<itempCalTGA> BuildAverageSet()
        {
            // A new list is built on every call, so callers holding the old AvgSet keep the stale
            // list.
            avgSet = new List<itempCalTGA>();                       // toss the old set

            if (CalSet != null)
            {
                // Deleted rows must be removed before selection so they never reach the average.
                removeDeleted();                                    // delete before we count UseTemp values.

                foreach (itempCalTGA tgaItemTGA in CalSet)
                {
                    tempCalTGA tci = (tempCalTGA)tgaItemTGA;
                    if (tci.UseTemp)
                    {
                        // Manual offsets are all kept; for other points only the first with a
                        // given name is kept, and later points with that name are merged in.
                        if (tci.IsManualOffset)
                            avgSet.Add(tci.Clone() as tempCalTGA);          // always use manual offsets
                        else  if (!avgSet.Exists(p => p.Name == tci.Name))  // but we use a maximum of 1 of any other point.
                            avgSet.Add(tci.Clone() as tempCalTGA);
                    }
                }

                // Use the full set to update the average set
                foreach (itempCalTGA tci in avgSet)
                    tci.Merge(CalSet);
            }

            // make sure the averageset is sorted in order of increasing temperature
            AvgSet.Sort(tempCalTGA.sortCompare);

            // Make sure the calibration satisfies (currently non-existent) limits for valid calibration
            ValidCalibration = AvgSet.Count > 0;
            // The event fires even when CalSet is null; the set is then empty and the calibration
            // invalid.
            if (OnResultsChanged != null)
                OnResultsChanged(ValidCalibration);

            return avgSet;
        }

        public event ThermalViewSettingsBase.ResultsChanged OnResultsChanged;

        //is this calibration data coming from a file read or from run data ?
        public bool FromFile { get; set; }

        /// <summary>
        /// Update the Display data table from the average set.
        /// </summary>
        private void UpdateResults()
        {
            if (PhysicalView != null)
            {
                if (PhysicalView.Doc is IResultsDoc)
                {
                    ResultsFile rf = (PhysicalView.Doc as IResultsDoc).Results;
                    // Matrix writes happen inside a transaction on the results file. PointCount is
                    // set before the rows are filled, so rows match AvgSet one to one.
                    using (Transaction guard = Transaction.On(rf))
                    {
                        ResultsMatrix m = rf[0].Matrix;
                        int row = 0;
                        m.PointCount = AvgSet.Count;
                        foreach (tempCalTGA tci in avgSet)
                            tempCalTGA.FillRow(m, row++, tci);
                    }
                }
            }
        }

        private void removeDeleted()
        {
            int currCount = CalSet.Count;
            // Iterates backwards so RemoveAt does not shift indexes that have not been checked
            // yet.
            for (int i = currCount - 1; i >= 0; i--)
            {
                // remove any rows that are marked for deletion
                if (CalSet[i].MarkForDelete)
                    CalSet.RemoveAt(i);
            }
        }

        /// <summary>
        /// Custom deserialization.  Reads the calibration set.
        /// </summary>
        protected override bool FastReadContent(BinaryReader r, IFastSerializationLog log, byte thisVersion, int thisByteCount, object o)
        {
            // Base content is read first, matching the write order: base data, then the count,
            // then the items.
            base.FastReadContent(r, log, thisVersion, thisByteCount, o);
            int calSetCount = r.ReadInt32();
            CalSet = new List<itempCalTGA>(calSetCount);
            for (int item = 0; item < calSetCount; item++)
            {
                tempCalTGA tci = new tempCalTGA();
                tci.FastRead(r, log, o);
                CalSet.Add(tci);
            }
            // Builds the average set directly rather than through RefreshCalSet, so no results
            // matrix update happens while reading.
            BuildAverageSet();

            // Marks the set as loaded from a file, which keeps commits disabled in the tab.
            FromFile = true;

            return true;
        }

        /// <summary>
        /// Custom serialization.  Saves the calibration set.
        /// </summary>
        protected override void FastWriteContent(BinaryWriter w, object o)
        {
            base.FastWriteContent(w, o);

            // A set not assigned yet is written as an empty one; items marked for delete but not
            // yet removed are written too.
            w.Write(CalSet == null ? 0 : CalSet.Count);
            foreach (tempCalTGA tci in CalSet ?? new List<itempCalTGA>())
                tci.FastWrite(w, o);
        }
    }
}
