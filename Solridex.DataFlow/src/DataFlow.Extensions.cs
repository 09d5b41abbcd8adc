using Solridex.DataFlow.Flows;
using System;

namespace Solridex.DataFlow
{
    /// <summary>
    /// Extensions for flow factories
    /// </summary>
    public static class JoinedFlowFactoryExtensions
    {
        /// <summary>
        /// Joins two flows
        /// </summary>
        /// <typeparam name="T0">Output type of the first flow</typeparam>
        /// <typeparam name="T1">Output type of the second flow</typeparam>
        /// <param name="flow0">First flow</param>
        /// <param name="flow1">Second flow</param>
        public static IFlow<Tuple<T0, T1>> Join<T0, T1>(this IFlow<T0> flow0, IFlow<T1> flow1)
        {
            // The joined flow only emits once every source has reported a value, since it waits
            // for all meter bits to be set.
            return new JoinedFlow<T0, T1>(flow0, flow1);
        }

        /// <summary>
        /// Joins a flow to a previously joined flow
        /// </summary>
        /// <typeparam name="T0">Output type of the first flow in the previously joined flow</typeparam>
        /// <typeparam name="T1">Output type of the second flow in the previously joined flow</typeparam>
        /// <typeparam name="T2">Output type of the new flow</typeparam>
        /// <param name="flow01">Flow of tuples</param>
        /// <param name="flow2">New flow to add</param>
        public static IFlow<Tuple<T0, T1, T2>> JoinWith<T0, T1, T2>(this IFlow<Tuple<T0, T1>> flow01, IFlow<T2> flow2)
        {
            // Unpacks the earlier pair into the first two items rather than nesting tuples, so the
            // result is a flat triple.
            return new JoinedFlow<T0, T1, T2>(flow01, flow2);
        }
    }
}
