using System;

namespace Solridex.DataFlow
{
    public static class FlowFactory
    {
        /// <summary>
        /// Flows a pair while both flows flow, and is stopped otherwise.
        /// </summary>
        public static IFlow<Tuple<T0, T1>> Join<T0, T1>(IFlow<T0> flow0, IFlow<T1> flow1)
        {
            return flow0.Join(flow1);
        }

        /// <summary>
        /// Flows a triple while all three flows flow, and is stopped otherwise.
        /// </summary>
        public static IFlow<Tuple<T0, T1, T2>> Join<T0, T1, T2>(IFlow<T0> flow0, IFlow<T1> flow1, IFlow<T2> flow2)
        {
            return flow0.Join(flow1).JoinWith(flow2);
        }
    }
}
