using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace DohertyBench.Tests
{
    /// <summary>The example host running plans against the instrument stand-in.</summary>
    public class HostTests
    {
        /// <summary>
        /// Walks up from the test binaries' folder until it finds the folder holding the solution
        /// file, because the sample plan and the files it names are found relative to that folder.
        /// </summary>
        private static string Root()
        {
            string folder = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "DohertyBench.slnx")))
                folder = Path.GetDirectoryName(folder);
            return folder;
        }

        /// <summary>What the host printed for the plan; log lines of other tests' blocks left out.</summary>
        private static string[] Run(string plan)
        {
            int before = Fixture.Log(null).Length;
            Host.Program.Run(new StringReader(plan));
            // Only lines logged after this run are kept. The pattern drops lines tagged with a
            // fixture block id such as [SigGen101], since Fixture.Id appends a number to the kind.
            // Lines tagged with the host's own block names, such as [SigGen], carry no digits and
            // stay.
            return Fixture.Log(null).Skip(before).Where(l => !Regex.IsMatch(l, @"^\[\w+\d+\]")).ToArray();
        }

        [Fact]
        public void SamplePlanRunsTheWholeBench()
        {
            // No suffix is passed, so each replaced resource keeps whatever follows it in the plan
            // text.
            var stand = Fixture.StartBench("");
            string plan = File.ReadAllText(Path.Combine(Root(), "host", "plan", "bench.plan"))
                .Replace("TCPIP::127.0.0.1::5025::SOCKET", stand.Generator)
                .Replace("TCPIP::127.0.0.1::5026::SOCKET", stand.Analyzer)
                .Replace("TCPIP::127.0.0.1::5027::SOCKET", stand.Supply)
                .Replace("host/plan/", Path.Combine(Root(), "host", "plan") + "/");
            int commands = plan.Split('\n').Count(l => l.Trim().Length > 0 && !l.StartsWith("#"));

            string[] output = Run(plan);

            Assert.Equal(4, output.Count(l => Regex.IsMatch(l, @"^\w+ CheckBlock: Result=True, Exception=$")));
            Assert.Equal(commands, output.Count(l => l.StartsWith("> ")));
            Assert.Equal(commands, output.Count(l => Regex.IsMatch(l, @"^(Meas|PSU|SigAn|SigGen) \w+ -> ")));
            Assert.DoesNotContain(output, l => l.StartsWith("error") || l.Contains("] Error:") || l.Contains("] Warning:"));
            Assert.Equal(4, output.Count(l => Regex.IsMatch(l, @"^\w+ Catch: Exception=$")));
            Assert.Contains("SigGen CopyFiles -> FilesCopied=2", output);
            Assert.Contains("SigAn GetSkipFlagStatus -> SkipFlag=True", output);
            Assert.Equal(2, output.Count(l => l.Contains("[Meas] Info: Rejection ratio")));
        }

        [Fact]
        public void ABadPlanLinePrintsAnErrorAndThePlanGoesOn()
        {
            string[] output = Run("Probe Init\nSigGen Fly\nSigGen SetLevel A\nSigGen SetLevel A loud\nSigGen SetLevel C -5\n");

            Assert.Contains("error: unknown block Probe", output);
            Assert.Contains("error: SigGen has no command Fly", output);
            Assert.Contains("error: SetLevelType takes 2 argument(s): String Channel Double Level", output);
            // Four error lines are expected: the three above, plus one for "loud", which is not a
            // Double. The channel C line is not among them because it parses, reaches the block,
            // is logged by the block, and still ends in "done".
            Assert.Equal(4, output.Count(l => l.StartsWith("error: ")));
            Assert.Contains("[SigGen] Error: Unknown generator channel 'C': use A or B.", output);
            Assert.Contains("SigGen SetLevel -> done", output);
        }
    }
}
