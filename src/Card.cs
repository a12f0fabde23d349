using System;

namespace Proxer6Lib
{
    public class Card
    {
        public string Number;

        public override string ToString()
        {
            // The format string puts "\n\r" between the label and the number, which is the reverse
            // of the usual "\r\n" order.
            return String.Format("Card\n\r" +
                "Number: {0}", Number);
        }
    }
}
