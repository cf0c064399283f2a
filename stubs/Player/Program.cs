// Stand-in for the Unity player (the host program): entry point.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        throw new NotImplementedException("issue 3 Start");
    }
}
