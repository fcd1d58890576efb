/*
 * Declares two exception types that carry a message; one of them can also attach an object to the
 * exception's Data.
 */
using System;

namespace PlayerCore
{
    public class LEQTICException : Exception
    {
        public LEQTICException(string message, object MidiObject)
            : base(message)
        {
            if (MidiObject != null)
            {
                // The key is the object's runtime type rather than a string.
                Data.Add(MidiObject.GetType(), MidiObject);
            }
        }
    }

    public class UnknownExtensionException : Exception
    {
        public UnknownExtensionException(string message)
            : base(message)
        {
        }
    }
}
