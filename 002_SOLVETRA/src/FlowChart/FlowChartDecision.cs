/*
 * Base type for a flow-chart decision step. It holds a final-decision flag and a MakeDecision hook
 * that subclasses override to return the next decision; the base version returns null.
 */
namespace SOLVETRA.FlowChart
{
    public class FlowChartDecision
    {
        private bool finalDecision;

        public FlowChartDecision(bool finalDecision)
        {
            FinalDecision = finalDecision;
        }

        /// <summary>
        /// Gets the name of this decision.
        /// </summary>
        public string Name
        {
            get { return this.GetType().Name; }
        }

        // Properties
        public bool FinalDecision
        {
            get { return this.finalDecision; }
            set { this.finalDecision = value; }
        }

        // Methods
        public FlowChartDecision MakeDecision(FlowChartData data)
        {
            // The cast sends the typed overload into the virtual object overload, so subclasses
            // only need to override one method.
            return MakeDecision((object)data);
        }

        public virtual FlowChartDecision MakeDecision(object data)
        {
            return null;
        }
    }
}
