/*
 * Opens a card reader on the COM port numbered by the first argument and prints each reported card
 * until Enter is pressed.
 */
using System;
using Proxer6Lib;

namespace Example
{
    class Program
    {
        static void Main(string[] args)
        {
            using (var reader = new Proxer6())
            {
                reader.OnCardRead += new dOnCardRead(reader_OnCardRead);
                if (reader.Init(uint.Parse(args[0])) != 0)
                {
                    Console.WriteLine("Cannot open the port COM" + args[0]);
                    return;
                }
                Console.WriteLine("Reading cards on COM" + args[0] + ", Enter ends");
                // Cards arrive through the handler while this waits, and leaving the using block
                // then disposes the reader.
                Console.ReadLine();
            }
        }

        static void reader_OnCardRead(Proxer6 p, Card card)
        {
            Console.WriteLine(card);
        }
    }
}
