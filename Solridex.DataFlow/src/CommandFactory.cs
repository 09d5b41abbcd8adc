/*
 * Builds commands from one to seven flows by recursion on the flow count. An overload taking n
 * flows joins the first two into a pair flow and calls the overload for n-1 flows, with a lambda
 * that takes the pair apart again for the caller's action. The one-flow form ends this by handing
 * its flow to a FlowCommand. The forms without a command parameter wrap their action in one that
 * drops the parameter and then take the same path.
 */
using Solridex.DataFlow.Flows;
using System;
using System.Windows.Input;

namespace Solridex.DataFlow
{
    /// <summary>
    /// Commands that can execute while all their flows flow, and run with the flows' latest
    /// values. Several flows are joined two at a time, the first pair into one flow, until one
    /// flow is left. The forms whose action takes an object first pass it the command parameter.
    /// </summary>
    public static class CommandFactory
    {
        #region With the command parameter

        /// <summary>
        /// Every overload ends here: the FlowCommand attaches to the one flow that is left and
        /// turns CanExecute on or off as that flow flows or stops, so a stop in any joined input
        /// disables the command.
        /// </summary>
        public static ICommand Create<P0>(IFlow<P0> flow0, Action<object, P0> action)
        {
            return new FlowCommand<P0>(flow0, action);
        }

        public static ICommand Create<P0, P1>(IFlow<P0> flow0, IFlow<P1> flow1, Action<object, P0, P1> action)
        {
            // The pair flow stops when either input stops, so the action never runs with one of
            // the two values missing, and both values in p01 come from the same emission of the
            // join.
            return Create(FlowFactory.Join(flow0, flow1),
                (object o, Tuple<P0, P1> p01) => action(o, p01.Item1, p01.Item2));
        }

        public static ICommand Create<P0, P1, P2>(IFlow<P0> flow0, IFlow<P1> flow1, IFlow<P2> flow2, Action<object, P0, P1, P2> action)
        {
            return Create(FlowFactory.Join(flow0, flow1), flow2,
                (object o, Tuple<P0, P1> p01, P2 p2) => action(o, p01.Item1, p01.Item2, p2));
        }

        /// <summary>
        /// Trace for four flows: f0 and f1 become a pair, the three-flow form joins that pair with
        /// f2, and the two-flow form joins the result with f3. The single flow then carries
        /// Tuple&lt;Tuple&lt;Tuple&lt;P0,P1&gt;,P2&gt;,P3&gt;, and each lambda removes one level.
        /// </summary>
        public static ICommand Create<P0, P1, P2, P3>(IFlow<P0> flow0, IFlow<P1> flow1, IFlow<P2> flow2, IFlow<P3> flow3, Action<object, P0, P1, P2, P3> action)
        {
            return Create(FlowFactory.Join(flow0, flow1), flow2, flow3,
                (object o, Tuple<P0, P1> p01, P2 p2, P3 p3) => action(o, p01.Item1, p01.Item2, p2, p3));
        }

        public static ICommand Create<P0, P1, P2, P3, P4>(IFlow<P0> flow0, IFlow<P1> flow1, IFlow<P2> flow2, IFlow<P3> flow3, IFlow<P4> flow4, Action<object, P0, P1, P2, P3, P4> action)
        {
            return Create(FlowFactory.Join(flow0, flow1), flow2, flow3, flow4,
                (object o, Tuple<P0, P1> p01, P2 p2, P3 p3, P4 p4) => action(o, p01.Item1, p01.Item2, p2, p3, p4));
        }

        public static ICommand Create<P0, P1, P2, P3, P4, P5>(IFlow<P0> flow0, IFlow<P1> flow1, IFlow<P2> flow2, IFlow<P3> flow3, IFlow<P4> flow4, IFlow<P5> flow5, Action<object, P0, P1, P2, P3, P4, P5> action)
        {
            return Create(FlowFactory.Join(flow0, flow1), flow2, flow3, flow4, flow5,
                (object o, Tuple<P0, P1> p01, P2 p2, P3 p3, P4 p4, P5 p5) => action(o, p01.Item1, p01.Item2, p2, p3, p4, p5));
        }

        /// <summary>
        /// With seven flows the recursion makes six joins, one per step, before the FlowCommand is
        /// built.
        /// </summary>
        public static ICommand Create<P0, P1, P2, P3, P4, P5, P6>(IFlow<P0> flow0, IFlow<P1> flow1, IFlow<P2> flow2, IFlow<P3> flow3, IFlow<P4> flow4, IFlow<P5> flow5, IFlow<P6> flow6, Action<object, P0, P1, P2, P3, P4, P5, P6> action)
        {
            return Create(FlowFactory.Join(flow0, flow1), flow2, flow3, flow4, flow5, flow6,
                (object o, Tuple<P0, P1> p01, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6) => action(o, p01.Item1, p01.Item2, p2, p3, p4, p5, p6));
        }

        #endregion

        #region Without the command parameter

        /// <summary>
        /// The lambda ignores the command parameter, so each form below reuses the matching
        /// command-parameter overload with the same flows.
        /// </summary>
        public static ICommand Create<P0>(IFlow<P0> flow0, Action<P0> action)
        {
            return Create(flow0, (object o, P0 p0) => action(p0));
        }

        public static ICommand Create<P0, P1>(IFlow<P0> flow0, IFlow<P1> flow1, Action<P0, P1> action)
        {
            return Create(flow0, flow1, (object o, P0 p0, P1 p1) => action(p0, p1));
        }

        public static ICommand Create<P0, P1, P2>(IFlow<P0> flow0, IFlow<P1> flow1, IFlow<P2> flow2, Action<P0, P1, P2> action)
        {
            return Create(flow0, flow1, flow2, (object o, P0 p0, P1 p1, P2 p2) => action(p0, p1, p2));
        }

        public static ICommand Create<P0, P1, P2, P3>(IFlow<P0> flow0, IFlow<P1> flow1, IFlow<P2> flow2, IFlow<P3> flow3, Action<P0, P1, P2, P3> action)
        {
            return Create(flow0, flow1, flow2, flow3, (object o, P0 p0, P1 p1, P2 p2, P3 p3) => action(p0, p1, p2, p3));
        }

        public static ICommand Create<P0, P1, P2, P3, P4>(IFlow<P0> flow0, IFlow<P1> flow1, IFlow<P2> flow2, IFlow<P3> flow3, IFlow<P4> flow4, Action<P0, P1, P2, P3, P4> action)
        {
            return Create(flow0, flow1, flow2, flow3, flow4, (object o, P0 p0, P1 p1, P2 p2, P3 p3, P4 p4) => action(p0, p1, p2, p3, p4));
        }

        public static ICommand Create<P0, P1, P2, P3, P4, P5>(IFlow<P0> flow0, IFlow<P1> flow1, IFlow<P2> flow2, IFlow<P3> flow3, IFlow<P4> flow4, IFlow<P5> flow5, Action<P0, P1, P2, P3, P4, P5> action)
        {
            return Create(flow0, flow1, flow2, flow3, flow4, flow5, (object o, P0 p0, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5) => action(p0, p1, p2, p3, p4, p5));
        }

        public static ICommand Create<P0, P1, P2, P3, P4, P5, P6>(IFlow<P0> flow0, IFlow<P1> flow1, IFlow<P2> flow2, IFlow<P3> flow3, IFlow<P4> flow4, IFlow<P5> flow5, IFlow<P6> flow6, Action<P0, P1, P2, P3, P4, P5, P6> action)
        {
            return Create(flow0, flow1, flow2, flow3, flow4, flow5, flow6, (object o, P0 p0, P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6) => action(p0, p1, p2, p3, p4, p5, p6));
        }

        #endregion
    }
}
