// Stands in for the FileStream over a pedal's HID handle: one read returns one input report, and
// a pending read stops when its token is cancelled (a read of a Linux FIFO would not).
using System;
using System.IO;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace FootPedalDevice
{
    internal class ReportStream : Stream
    {
        private readonly ChannelReader<byte[]> reports;

        internal ReportStream(ChannelReader<byte[]> reports)
        {
            this.reports = reports;
        }

        public override async Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            byte[] report;

            try
            {
                report = await this.reports.ReadAsync(cancellationToken);
            }
            catch (ChannelClosedException exc) when (exc.InnerException is IOException)
            {
                throw exc.InnerException;
            }

            // DeviceManager takes a read shorter than the report length as a broken report.
            var length = Math.Min(count, report.Length);
            Array.Copy(report, 0, buffer, offset, length);
            return length;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return this.ReadAsync(buffer, offset, count, CancellationToken.None).GetAwaiter().GetResult();
        }

        public override bool CanRead => true;

        public override bool CanSeek => false;

        public override bool CanWrite => false;

        public override long Length => throw new NotSupportedException();

        public override long Position
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

        public override void SetLength(long value) => throw new NotSupportedException();

        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
    }
}
