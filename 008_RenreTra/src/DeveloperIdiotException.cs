/*
 * Parameterless exception thrown when a click handler gets a wrong-type sender.
 */
namespace RenreTra;

using System;

public class DeveloperIdiotException : Exception
{
    public DeveloperIdiotException()
    {
    }
}
