namespace Solridex.DataFlow.Flows
{
    /// <summary>
    /// What a <see cref="FlowMeter{T}"/> reports to: each meter owns one bit of Max and sets or
    /// clears it in Flags as its flow flows or stops.
    /// </summary>
    internal interface IJoinedFlow
    {
        int Max { get; set; }

        int Flags { get; set; }

        void OnFlagsChanged();
    }
}
