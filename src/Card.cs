/*
 * Holds one read card number and prints it as two labelled lines.
 */
using System;

namespace Proxer6Lib
{
    public class Card
    {
        public string Number;

        public override string ToString()
        {
            return String.Format("Card\r\n" +
                "Number: {0}", Number);
        }
    }
}
