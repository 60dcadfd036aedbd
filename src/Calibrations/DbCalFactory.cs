/*
 * Builds Curie-point temperature calibration records from a results document's scalar values and a
 * list of measured standards. It also saves a results document as a calibration file in a
 * per-instrument folder under the common application data directory. The constructor takes the
 * document's main scalar bucket, checks that the running application's instrument is a TGA, and
 * fixes one experiment id and one new calibration id that every record built by the instance
 * shares. BuildCuriePtCalibration fills the shared header through updateBase and then the
 * temperature table through fillTempStruct, and the Dump methods write the same data to the trace
 * output. The two static methods need no instance: SaveCalibrationFile calls BuildCalibrationFile
 * to check the name and create the folder before it saves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;

using CalroVex.CommonComponents.Analysis;

using CalroVex.ThermalCommon;

using CalroVex.ThermalResources.Properties;

using CalroVex.ThermalGeneral.Analysis;
using CalroVex.ThermalGeneral.Calibrations;

using CalroVex.Utils;

using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
	public class DbCalFactory
	{
		/// <summary>
		/// Scales the heating-rate scalar in updateBase, so a stored value of 0.5 becomes 30.0 in
		/// the record.
		/// </summary>
		const double	secPerMin		= 60.0;
		const double	toMicro			= 1E06;
		const double	toMGrams		= 1E06;

		/// <summary>
		/// Message ids for the notifications in SaveCalibrationFile, one per outcome: saved, save
		/// failed, and file name or path rejected.
		/// </summary>
		const ushort	msgCalSaveOk		= 10900;
		const ushort	msgCalSaveFailure	= 10901;
		const ushort	msgCalSaveException	= 10902;

		/// <summary>
		/// Set only when a document is given; with no document both stay null and IsValid is false,
		/// which DumpScalars and BuildCuriePtCalibration check before using them.
		/// </summary>
		readonly ResultsFile			rf;
        readonly ScalarBucket           sb;

		readonly string					nameStr;
		readonly string					descStr;

		/// <summary>
		/// calId is a new GUID per instance, so every calibration built by the same factory carries
		/// the same calibration id. expId comes from the ExperimentId scalar, or from the missing
		/// or empty placeholder text that getString returns.
		/// </summary>
		readonly string					calId;
        readonly string                 expId;

        const string                    calDirTemplate = "TA Instruments\\TRIOS\\{0}\\CalibrationDocs\\{1}";
        const string                    tgaName = "Discovery TGA";
		private string					missingStr	= Resources.CalFactory_Missing;
		private string					emptyStr	= Resources.CalFactory_Missing;

		public DbCalFactory(IResultsDoc doc, string nameStr, string descStr)
		{
			this.nameStr = nameStr;
			// An empty description is replaced by the empty-placeholder resource, so the stored
			// description is not blank.
			this.descStr = descStr.Length > 0 ? descStr : Resources.CalFactory_Empty;

			if (doc != null)
			{
				rf 		= doc.Results;
                sb		= rf.ScalarPool.MainBucket;

				// IsValid depends only on the instrument type of the running application, not on
				// the document's contents.
				IsValid	= setTGA();

				calId = Guid.NewGuid().ToString("D");
                expId = getString(ThermalScalarIds.ExperimentId);
			}
			else
				IsValid	= false;
		}

		/// <summary>
		/// Query is valid after this call
		/// </summary>
		private bool setTGA()
		{
			// The check passes only when the application exposes an instrument and that instrument
			// is a TGA; any other application or instrument type makes the factory invalid.
			IHasInstrument hasIns = MainApp.App as IHasInstrument;

			if (hasIns != null)
			{
				if (hasIns.Instrument.InstrumentType == InstrumentType.TGA)
				{
					return true;
				}
			}
			return false;
		}

		public bool IsValid { get; set; }

		[Localizable(false)]
		public void DumpScalars()
		{
			// Nothing is written when the factory is invalid, which includes the case where sb was
			// never set.
			if (IsValid)
			{
				Trace.WriteLine("DbCalFactory.DumpScalars(): " + sb.Count.ToString());

				foreach (Scalar sc in sb)
					Trace.WriteLine("   " + sc);
			}
		}

        [Localizable(false)]
        private void dumpBaseCal(dbBaseTCalData baseCal)
        {
            Trace.WriteLine("Name      : " + baseCal.name);
            Trace.WriteLine("Desc      : " + baseCal.description);
            Trace.WriteLine("CalType   : " + baseCal.calibrationType);
            Trace.WriteLine("GasType   : " + baseCal.purgeGas);
            Trace.WriteLine("HeatRate  : " + baseCal.heatingRate.ToString());
            Trace.WriteLine("");
            Trace.WriteLine("ExpId    : " + baseCal.experimentGuid);
            Trace.WriteLine("CalId    : " + baseCal.calibrationGuid);
        }

		[Localizable(false)]
		public void DumpTempCal(dbCuriePtCalData tempCal)
		{
			dumpBaseCal(tempCal);
				
			// standardNames is indexed [heat-flow row, standard], so dimension 1 counts standards
			// and dimension 0 counts rows. tempValues adds a third index where 0 holds the
			// reference temperature and 1 the measured one, as fillTempStruct stores them.
			int nStds		= tempCal.temperatureTable.standardNames.GetLength(1);
			int nHeatFlows	= tempCal.temperatureTable.standardNames.GetLength(0);

			Trace.WriteLine("Standards: " + nStds.ToString() + " HeatFlows: " + nHeatFlows.ToString());

			for (int j = 0; j < nStds; j++)
			{
				for (int i = 0; i < nHeatFlows; i++)
				{
					Trace.WriteLine("[" + j.ToString() + "," + i.ToString() + "] String: " + tempCal.temperatureTable.standardNames[i,j]);
					Trace.Write(" Ref: " + tempCal.temperatureTable.tempValues[i,j,0].ToString());
					Trace.Write(" Meas: " + tempCal.temperatureTable.tempValues[i,j,1].ToString());
					Trace.WriteLine("");
				}
			}
		}

		/// <summary>
		/// Returns null, with usedCnt 0 and isTruncated false, when the factory is invalid.
		/// Otherwise the header fields are filled before the table, and usedCnt is the number of
		/// standards written.
		/// </summary>
		public dbCuriePtCalData BuildCuriePtCalibration(List<itempCalTGA> tciSet, out int usedCnt, out bool isTruncated)
		{
			dbCuriePtCalData	res	= null;

			usedCnt = 0;
			isTruncated = false;

			if (IsValid)
			{
				res = new dbCuriePtCalData();
				updateBase(res);

				usedCnt = fillTempStruct(res, tciSet, out isTruncated);
			}
			return res;
		}


		/// <summary>
		/// Only standards with UseTemp set are copied, into heat-flow row 0, each into the next free
		/// slot. isTruncated is set once more standards are selected than the table has columns.
		/// </summary>
		private int fillTempStruct(dbCuriePtCalData tempCal, List<itempCalTGA> calSet, out bool isTruncated)
		{
			var destArr			= tempCal.temperatureTable;
			int destStdCount    = destArr.standardNames.GetLength(1);
			int srcStdCount     = calSet.Count;
			int recs			= 0;
			isTruncated = false;

			for (int i = 0; i < srcStdCount; i++)
			{
				itempCalTGA tci = calSet[i];

                if (tci.UseTemp)
                {
                    // Example: with 3 table columns and standards flagged at list positions 0, 2,
                    // 3 and 4, columns 0, 1 and 2 get positions 0, 2 and 3. At position 4 recs
                    // already equals 3, so isTruncated is set and 3 is returned. Unflagged
                    // standards never count toward truncation.
                    if (recs == destStdCount)
                    {
                        isTruncated = true;
                        break;
                    }

                    recs++;

                    destArr.standardNames[0, recs - 1] = tci.Name;
                    var t0 = tci.TMeltRef;
                    var t1 = tci.TMelt;

                    destArr.tempValues[0, recs - 1, 0] = (float)t0;
                    // A NaN measured temperature is replaced by the reference value, which gives
                    // that standard a zero offset instead of storing NaN; both values are narrowed
                    // from double to float.
                    destArr.tempValues[0, recs - 1, 1] = (float)(double.IsNaN(t1) ? t0 : t1);
                }
			}
			return recs;
		}

		private void updateBase(dbBaseCalData calBase)
		{
			// An absent heating-rate scalar gives NaN, while absent pan type and purge gas fall
			// back to placeholder text.
			calBase.heatingRate				= getFloat(ScalarIds.HeatingRate, secPerMin);

			calBase.panType					= getString(ThermalScalarIds.PanTypeId);
            calBase.purgeGas                = getString(ThermalScalarIds.GasTypeId);

			calBase.experimentGuid			= expId;
			calBase.calibrationGuid			= calId;

			calBase.name					= nameStr;
			calBase.description				= descStr;

			// The instrument id is looked up by the name of the results file's instrument type,
			// and the serial number is read straight from the bucket.
			calBase.instrumentID		    = InstStartupInfo.GetInstrumentTypeID(rf.InstrumentType.ToString());
			calBase.instrumentSerialNumber	= sb[ScalarIds.InstrumentSerialNumber].GetString();
		}

		/// <summary>
		/// Tells an absent scalar, which yields the missing placeholder, apart from a present but
		/// empty one, which yields the empty placeholder.
		/// </summary>
		private string getString(Guid id)
        {
			if (sb.Contains(id))
			{
				string res = sb[id].GetString();
				return (res.Length > 0) ? res : Resources.CalFactory_Empty;
			}
			return Resources.CalFactory_Missing;;
		}

		/// <summary>
		/// Absent scalars give NaN rather than zero, so callers can tell them from a real zero; a
		/// present value is multiplied by factor and narrowed to float.
		/// </summary>
		private float getFloat(Guid id, double factor)
		{
			if (sb.Contains(id))
				return (float)(sb[id].GetNumericValue() * factor);
			return float.NaN;
		}

		private float getFloat(Guid id)
		{
			if (sb.Contains(id))
				return (float)(sb[id].GetNumericValue());
			return float.NaN;
		}

		/// <summary>
		/// A file name with any invalid file-name character returns false before the disk is
		/// touched, leaving fullPathName empty; since path separators count as invalid, fileName
		/// cannot name a subfolder. Otherwise the folder built from the template and the serial
		/// number is created if absent, and the combined path is then checked for invalid path
		/// characters.
		/// </summary>
		public static bool BuildCalibrationFile(TGAInstrument tga, string fileName, out string fullPathName)
		{
			fullPathName = string.Empty;
			string invalidChars	= new string(Path.GetInvalidFileNameChars());
			if (fileName.IndexOfAny(invalidChars.ToCharArray()) >= 0)
				return false;
			string filePath	= Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			string subPath  = string.Format(calDirTemplate, tgaName, tga.SerialNumber);

			filePath = Path.Combine(filePath,subPath);

			Directory.CreateDirectory(filePath);
			fullPathName = Path.Combine(filePath, fileName);
			invalidChars = new string(Path.GetInvalidPathChars());
			return fullPathName.IndexOfAny(invalidChars.ToCharArray()) < 0;
		}

        public static bool SaveCalibrationFile(TGAInstrument tga, string fileNameNew, IResultsDoc doc, string calTypeStr)
        {
            string  filePath;
            string  msg;
            bool    res = false;

            // need to convert results to calibration file and save it
            if (BuildCalibrationFile(tga, fileNameNew, out filePath))
            {
                // change filename and save doc
                filePath	    = Path.ChangeExtension(filePath, "tri");
                // ChangeExtension replaces or adds the extension, so "Cal1" and "Cal1.txt" both
                // become "Cal1.tri". The document keeps this new name even when the save below
                // fails.
                doc.FileName    = filePath;
                if (doc.Save(null))
                {
                    // Success is reported without a dialog; the failure branches use dialogs, a
                    // warning when the save fails and an alarm when the name or path is rejected.
                    msg = String.Format(Resources.CalFactory_SaveOk, calTypeStr, filePath);
                    MainAppNotify.NotifyNoDialog(CalroVex.PublicInterfaces.Utils.Enums.NotificationLevel.Info, msgCalSaveOk, msg, null, false);
                    res = true;	// saved
                }
                else
                {
                    msg = String.Format(Resources.CalFactory_SaveFailed, calTypeStr, filePath);
                    MainAppNotify.NotifyDialog(CalroVex.PublicInterfaces.Utils.Enums.NotificationLevel.Warning,
                                               msgCalSaveFailure, msg,
                                               null, false, false, null);
                }
            }
            else
            {
                msg = String.Format(Resources.CalFactory_SaveException, calTypeStr);
                MainAppNotify.NotifyDialog(CalroVex.PublicInterfaces.Utils.Enums.NotificationLevel.Alarm,
                                           msgCalSaveException, msg,
                                           null, false, false, null);
            }
            return res;
        }
	}
}
