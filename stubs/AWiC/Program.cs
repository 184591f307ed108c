// Stand-in for the AWiC connection utility that the adapter monitor launches: it prints the arguments
// it was started with and ends.
using System;

static class Program
{
    static void Main(string[] args)
    {
        Console.WriteLine("AWiC started with: " + string.Join(" ", args));
    }
}
