// Starts Fonty as its phone did, then takes input one line at a time and shows the page after each.
using System;
using System.Text;

namespace Fonty.Host
{
    static class Program
    {
        static void Main()
        {
            Console.OutputEncoding = Encoding.UTF8;
            var phone = new Phone();
            Console.Write(phone.Show());
            string line;
            while ((line = Console.ReadLine()) != null && phone.Input(line))
                Console.Write(phone.Show());
        }
    }
}
