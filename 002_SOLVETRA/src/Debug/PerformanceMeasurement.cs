/*
 * Times nested, named zones for debugging: AddZone opens a zone inside whichever zone is currently
 * open and StopZone closes the innermost one, so the calls must pair up like brackets. Each
 * started zone goes on a stack of open zones and into a flat list of all zones since the last
 * clear. It is also attached to a tree of ZoneNodes that merges repeated zones by name under the
 * same parent. ShowMeasuredTimes totals durations per name and either logs them or opens a dialog
 * with the merged tree and the exact call nesting. All shared state is static and guarded by one
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SOLVETRA.Debug
{
    public class PerformanceMeasurement
    {
        /// <summary>
        /// Stack of zones started but not yet stopped; the innermost open zone is last.
        /// </summary>
        private static List<Zone> measuredZones = new List<Zone>();
        /// <summary>
        /// Counter handed to each new zone; only ClearMeasuredTimes resets it to zero.
        /// </summary>
        private static int identifier = 0;
        /// <summary>
        /// Every zone started since the last clear, in start order; zones stay here after they are
        /// stopped.
        /// </summary>
        private static List<Zone> measuredTimes = new List<Zone>();
        /// <summary>
        /// Root ZoneNodes of the merged tree; ClearMeasuredTimes does not empty this list.
        /// </summary>
        private static List<ZoneNode> zones = new List<ZoneNode>();
        private static object lockObject = new object();

        public static void AddZone(string zoneName)
        {
            lock (lockObject)
            {
                // The second argument is the stack depth before this zone is pushed, so a
                // top-level zone gets 0 and a zone inside it gets 1.
                Zone zone = new Zone(zoneName, measuredZones.Count, identifier);
                identifier++;
                measuredZones.Add(zone);
                measuredTimes.Add(zone);

                // A count of 1 means no zone encloses this one, so its node is looked up among the
                // roots; otherwise it is looked up among the children of the enclosing zone's
                // node.
                if (measuredZones.Count == 1)
                {
                    bool found = false;
                    for (int i = 0; i < zones.Count; i++)
                    {
                        if (zones[i].ZoneName == zoneName)
                        {
                            found = true;
                            zone.Node = zones[i];
                            break;
                        }
                    }
                    if (!found)
                    {
                        ZoneNode node = new ZoneNode(zoneName);
                        zones.Add(node);
                        zone.Node = node;
                    }
                }
                else
                {
                    // The enclosing zone is the entry just below the one pushed above.
                    Zone parent = measuredZones[measuredZones.Count - 2];
                    bool found = false;
                    // Reusing an existing child with the same name merges repeated calls, e.g. a
                    // zone "Load" opened twice inside "Init" shares one node.
                    for (int i = 0; i < parent.Node.ZoneNodes.Count; i++)
                    {
                        if (parent.Node.ZoneNodes[i].ZoneName == zoneName)
                        {
                            found = true;
                            zone.Node = parent.Node.ZoneNodes[i];
                            break;
                        }
                    }
                    if (!found)
                    {
                        ZoneNode node = new ZoneNode(zoneName);
                        parent.Node.ZoneNodes.Add(node);
                        zone.Node = node;
                    }
                }
            }
        }

        public static void StopZone()
        {
            lock (lockObject)
            {
                // A StopZone with no open zone is ignored.
                if (measuredZones.Count == 0)
                    return;
                var lastZone = measuredZones[measuredZones.Count - 1];
                lastZone.Stop();

                measuredZones.RemoveAt(measuredZones.Count - 1);
            }
        }

        public static void StopAndStartZone(string zoneName)
        {
            // The count is read before StopZone takes the lock; AddZone then opens the new zone at
            // the same depth as the one just closed.
            if (measuredZones.Count > 0)
                StopZone();

            AddZone(zoneName);
        }

        public static void ClearMeasuredTimes()
        {
            lock (lockObject)
            {
                // Open zones are stopped before the lists are dropped.
                foreach (var e in measuredZones)
                    e.Stop();
                measuredZones.Clear();
                measuredTimes.Clear();
                identifier = 0;
            }
        }

        public static void ShowMeasuredTimes(bool logOnly)
        {
            lock (lockObject)
            {
                Dictionary<string, double> result = new Dictionary<string, double>();
                // Durations are summed by name across all depths, e.g. two "Load" zones of 0.2 and
                // 0.3 give "Load" a total of 0.5.
                foreach (var e in measuredTimes)
                {
                    if (result.ContainsKey(e.ZoneName))
                    {
                        double t = result[e.ZoneName];
                        t += e.GetDuration();
                        result[e.ZoneName] = t;
                    }
                    else
                    {
                        result[e.ZoneName] = e.GetDuration();
                    }
                }

                if (!logOnly)
                {
                    Form form = new Form();
                    form.ShowIcon = false;
                    form.Text = "Performance View";

                    Button clearButton = new Button();
                    // The click runs on the UI thread that already holds lockObject; since lock is
                    // reentrant for the owning thread, clearing does not block, while other
                    // threads block until the dialog closes.
                    clearButton.Click += new EventHandler(ClearMeasuredTimes);
                    clearButton.Text = ApplicationObject.GetLocale("SOLVETRA.ini", "00000185", "Löschen");
                    clearButton.Top = 0;
                    clearButton.Left = 0;
                    form.Controls.Add(clearButton);

                    Label measuredTimesLabel = new Label();
                    measuredTimesLabel.Text = ApplicationObject.GetLocale("SOLVETRA.ini", "00000332", "Gemessene Zeiten");
                    measuredTimesLabel.Left = 0;
                    measuredTimesLabel.Top = 25;
                    form.Controls.Add(measuredTimesLabel);

                    TreeView tvStatistics = new TreeView();
                    tvStatistics.Width = 400;
                    tvStatistics.Height = 400;
                    tvStatistics.Left = 0;
                    tvStatistics.Top = 50;
                    
                    form.Controls.Add(tvStatistics);

                    TreeView treeView = new TreeView();
                    treeView.Width = 400;
                    treeView.Height = 400;
                    treeView.Left = 450;
                    treeView.Top = 50;
                    form.Controls.Add(treeView);
                    form.Width = 920;
                    form.Height = 500;
                    tvStatistics.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
                    treeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                    // The left tree shows the merged ZoneNode tree with the per-name totals.
                    for (int i = 0; i < zones.Count; i++)
                    {
                        tvStatistics.Nodes.Add(zones[i].CreateNode(result));
                    }


                    // The right tree rebuilds the nesting from DepthLevel; the view is still empty
                    // here, so prevNode starts as null and the first zone becomes a root.
                    TreeNode prevNode = treeView.TopNode;
                    TreeNode lastLeaf = null;
                    int lastDepthLevel = 0;
                    for (int i = 0; i < measuredTimes.Count; i++)
                    {
                        TreeNode node = measuredTimes[i].CreateNode();
                        // Trace for depths 0, 1, 1, 0 as A, B, C, D: A becomes a root; B is
                        // deeper, so prevNode becomes A and B goes under A; C has the same depth
                        // and also goes under A; D is shallower by 1, so prevNode moves up to A's
                        // parent, which is null, and D becomes a root.
                        if (measuredTimes[i].DepthLevel != lastDepthLevel)
                        {
                            if (measuredTimes[i].DepthLevel < lastDepthLevel)
                            {
                                int diff = lastDepthLevel - measuredTimes[i].DepthLevel;
                                for (int j = 0; j < diff; j++)
                                    prevNode = prevNode.Parent;
                                lastLeaf = node;
                            }
                            else
                            {
                                prevNode = lastLeaf;
                                lastLeaf = node;
                            }
                        }

                        lastDepthLevel = measuredTimes[i].DepthLevel;
                        if (prevNode == null)
                            treeView.Nodes.Add(node);
                        else
                            prevNode.Nodes.Add(node);
                        lastLeaf = node;
                    }


                    // ShowDialog blocks until the form is closed, and the lock is held the whole
                    // time.
                    form.ShowDialog();
                    form.Dispose();

                    form = null;
                }
                else
                {
                    // Any exception thrown while writing the log is caught and ignored, so it does
                    // not reach the caller.
                    try
                    {
                        foreach (var kvElem in result)
                        {
                            string key = kvElem.Key;
                            double value = kvElem.Value;
                            string prefix = "    ";
                            // Totals above 0.1 are marked with "*** "; others get four spaces so
                            // names line up.
                            if (value > 0.1)
                                prefix = "*** ";
                            // Writes prefix, name and total with six decimals, e.g. "*** Load:
                            // 0.500000".
                            Log.Write(string.Format("{2}{0}: {1:f6}", key, value, prefix));
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Matches the EventHandler signature so the clear button can call the parameterless clear.
        /// </summary>
        public static void ClearMeasuredTimes(object sender, EventArgs e)
        {
            ClearMeasuredTimes();
        }
    }
}
