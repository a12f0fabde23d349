/*
 * Tests the reader by starting a Python helper script for port 58 and writing text to its standard
 * input, expecting one card per newline-ended number; other tests check Init's failure code and
 * Card's text form.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Proxer6Lib.Tests
{
    public class Proxer6Tests
    {
        [Fact]
        public void InitFailsWithoutPort()
        {
            using (var p = new Proxer6())
            {
                Assert.Equal(-1, p.Init(59));
            }
        }

        [Fact]
        public void ReadsEachLineAsCardUntilDisposed()
        {
            var script = Path.Combine(AppContext.BaseDirectory, "proxer6_reader.py");
            var start = new ProcessStartInfo("python3", script + " 58") { RedirectStandardInput = true, RedirectStandardOutput = true };
            using (var reader = Process.Start(start))
            {
                // Blocks until the helper prints its first line, so Init runs only after that
                // point.
                reader.StandardOutput.ReadLine();
                var numbers = new BlockingCollection<string>();
                var p = new Proxer6();
                p.OnCardRead += (sender, card) => numbers.Add(card.Number);
                Assert.Equal(0, p.Init(58));
                // The trailing 0012 has no newline yet, so only 111 should arrive as a card.
                Send(reader, "111\n0012");
                string number;
                Assert.True(numbers.TryTake(out number, 5000));
                Assert.Equal("111", number);
                // The held 0012 joins 345678 into 0012345678, followed by 222, in that order.
                Send(reader, "345678\n222\n");
                foreach (var expected in new[] { "0012345678", "222" })
                {
                    Assert.True(numbers.TryTake(out number, 5000));
                    Assert.Equal(expected, number);
                }
                p.Dispose();
                Send(reader, "333\n");
                // After Dispose no card may arrive, even though 333 ends with a newline.
                Assert.False(numbers.TryTake(out number, 500));
            }
        }

        static void Send(Process reader, string text)
        {
            reader.StandardInput.Write(text);
            reader.StandardInput.Flush();
        }

        [Fact]
        public void CardShowsLabelThenNumber()
        {
            Assert.Equal("Card\r\nNumber: 42", new Card() { Number = "42" }.ToString());
        }
    }
}
