/*
 * Runs a coarse-to-fine search over one offset of path B at a time, setting the offset on the
 * generator and reading power from the analyzer, and keeps the best value of each offset. Init and
 * Reset zero all three offsets, both on the generator and in the fields. Each Calibrate call
 * searches its own start/stop range and stores the result. ReportRejectionRatio reuses BestPhase
 * to compare the cancelled power with the power when B is turned by 180 degrees. Power is read
 * through InitImm and then QueryAcPower on the analyzer block, and an unreadable result counts as
 * infinite, so it never wins a search.
 */
using System;
using System.Globalization;
using RS_Common;

namespace RS_B_DohertyMeas
{
    /// <summary>
    /// Calibrates the generator's path B against path A: through ToSigGenOutPort it sets B's
    /// offsets, through ToSigAnOutPort it measures the power of the two paths together, which is
    /// lowest when B cancels A.
    /// </summary>
    public class B_DohertyMeas : B_DohertyMeasDefinition
    {
        /// <summary>
        /// Channel name sent with every offset request.
        /// </summary>
        private const string PathB = "B";
        /// <summary>
        /// Best values found so far; Search hands back the current one unchanged when its step or
        /// round count is rejected.
        /// </summary>
        private double BestPhase;
        private double BestDelay;
        private double BestPower;

        public B_DohertyMeas(string BlockId, string BlockName, eLogLevel LogLvl, int callbackInterface)
            : base(BlockId, BlockName, LogLvl, callbackInterface)
        {
        }

        public override ReplyInitType Init(InitType Data)
        {
            ZeroPathB();
            // The offsets are zeroed before the analyzer's identity is returned in the reply.
            return CreateReplyInitType(SendSyncSCPIQuery(B_DohertyMeasPorts.ToSigAnOutPort, "*IDN?").ReplyMessage);
        }

        public override ReplyPrintIdentityType PrintIdentity(PrintIdentityType Data)
        {
            SendLogConsole(eLogLevel.Info, "Analyzer: " + SendSyncSCPIQuery(B_DohertyMeasPorts.ToSigAnOutPort, "*IDN?").ReplyMessage);
            SendLogConsole(eLogLevel.Info, "Generator: " + SendSyncSCPIQuery(B_DohertyMeasPorts.ToSigGenOutPort, "*IDN?").ReplyMessage);
            return CreateReplyPrintIdentityType();
        }

        public override ReplyOpenType Open(OpenType Data)
        {
            // Continuous sweep is off while the block is open, so each MeasurePower starts its own
            // measurement; Close turns it back on.
            SendSyncSCPIWrite(B_DohertyMeasPorts.ToSigAnOutPort, "INIT:CONT OFF");
            return CreateReplyOpenType();
        }

        public override ReplyCloseType Close(CloseType Data)
        {
            SendSyncSCPIWrite(B_DohertyMeasPorts.ToSigAnOutPort, "INIT:CONT ON");
            return CreateReplyCloseType();
        }

        public override ReplyResetType Reset(ResetType Data)
        {
            ZeroPathB();
            return CreateReplyResetType();
        }

        public override ReplyCalibratePhaseType CalibratePhase(CalibratePhaseType Data)
        {
            // StartPhase and StopPhase are ints and widen to double for the search.
            BestPhase = Search("Phase offset of B (deg)", value => SendSyncSetPhaseOffset(B_DohertyMeasPorts.ToSigGenOutPort, PathB, value), BestPhase, Data.StartPhase, Data.StopPhase, Data.NoIterations, Data.NoSteps);
            return CreateReplyCalibratePhaseType();
        }

        public override ReplyCalibrateDelayType CalibrateDelay(CalibrateDelayType Data)
        {
            BestDelay = Search("Delay offset of B (s)", value => SendSyncSetDelayOffset(B_DohertyMeasPorts.ToSigGenOutPort, PathB, value), BestDelay, Data.StartDelay, Data.StopDelay, Data.NoIterations, Data.NoSteps);
            return CreateReplyCalibrateDelayType();
        }

        public override ReplyCalibratePowerType CalibratePower(CalibratePowerType Data)
        {
            BestPower = Search("Level offset of B (dB)", value => SendSyncSetPowerOffset(B_DohertyMeasPorts.ToSigGenOutPort, PathB, value), BestPower, Data.StartPower, Data.StopPower, Data.NoIterations, Data.NoSteps);
            return CreateReplyCalibratePowerType();
        }

        /// <summary>
        /// The power with the calibrated offsets against the power with B turned by 180 degrees.
        /// </summary>
        public override ReplyReportRejectionRatioType ReportRejectionRatio(ReportRejectionRatioType Data)
        {
            double cancelled = MeasurePower();
            // B is turned away from its best phase and set back afterwards, so the generator ends
            // in its calibrated state.
            SendSyncSetPhaseOffset(B_DohertyMeasPorts.ToSigGenOutPort, PathB, BestPhase + 180);
            double added = MeasurePower();
            SendSyncSetPhaseOffset(B_DohertyMeasPorts.ToSigGenOutPort, PathB, BestPhase);
            // Both powers are in dBm, so their difference is the ratio in dB: -60 against -10
            // gives 50.
            SendLogConsole(eLogLevel.Info, string.Format(CultureInfo.InvariantCulture, "Rejection ratio {0:F2} dB ({1:F2} dBm against {2:F2} dBm)", added - cancelled, cancelled, added));
            return CreateReplyReportRejectionRatioType();
        }

        private void ZeroPathB()
        {
            BestPhase = 0;
            BestDelay = 0;
            BestPower = 0;
            // Sent to the generator as well as zeroed in the fields, so the fields and the
            // hardware agree.
            SendSyncSetPhaseOffset(B_DohertyMeasPorts.ToSigGenOutPort, PathB, 0);
            SendSyncSetPowerOffset(B_DohertyMeasPorts.ToSigGenOutPort, PathB, 0);
            SendSyncSetDelayOffset(B_DohertyMeasPorts.ToSigGenOutPort, PathB, 0);
        }

        /// <summary>
        /// Each round applies NoSteps values evenly spaced from start to stop and keeps the one
        /// with the lowest power; the next round searches one step either side of it. B ends at
        /// the best value, which is returned; with too few steps or rounds nothing changes.
        /// </summary>
        private double Search(string name, Action<double> apply, double current, double start, double stop, int iterations, int steps)
        {
            if (steps < 2 || iterations < 1)
            {
                SendLogConsole(eLogLevel.Error, name + ": needs NoSteps of 2 or more and NoIterations of 1 or more.");
                return current;
            }
            // Spacing of the first round: 0 to 180 with 5 steps gives 45.
            double step = (stop - start) / (steps - 1);
            double best = start;
            double lowest = double.PositiveInfinity;
            for (int round = 0; round < iterations; round++)
            {
                // Reset each round, so the logged power is the lowest of the last round only.
                lowest = double.PositiveInfinity;
                for (int i = 0; i < steps; i++)
                {
                    double value = start + i * step;
                    apply(value);
                    double power = MeasurePower();
                    // The strict comparison keeps the earlier value on a tie; if every read in the
                    // first round fails, best stays at the first start.
                    if (power < lowest)
                    {
                        lowest = power;
                        best = value;
                    }
                }
                // The next round spans best - step to best + step: after 90 with step 45 and 5
                // steps, start is 45 and step is 22.5, giving the values 45 to 135.
                start = best - step;
                step = 2 * step / (steps - 1);
            }
            // The last value applied in the loop is the top of the range, so B is set back to the
            // best value before returning.
            apply(best);
            SendLogConsole(eLogLevel.Info, string.Format(CultureInfo.InvariantCulture, "{0}: {1} ({2:F2} dBm)", name, best, lowest));
            return best;
        }

        /// <summary>One measurement on the analyzer; its power is the first number of the result.</summary>
        private double MeasurePower()
        {
            SendSyncInitImm(B_DohertyMeasPorts.ToSigAnOutPort);
            string result = SendSyncQueryAcPower(B_DohertyMeasPorts.ToSigAnOutPort).AclrString ?? "";
            // Takes the text before the first comma; a null or non-numeric result gives positive
            // infinity.
            return double.TryParse(result.Split(',')[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double power) ? power : double.PositiveInfinity;
        }
    }
}
