/*
 * Signals a failure tied to OpenMP running under more than one AppDomain. The protected
 * constructor lets the exception be deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace CrtImplementationDetails
{
	[Serializable]
    internal class OpenMPWithMultipleAppdomainsException : Exception
    {
        protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public OpenMPWithMultipleAppdomainsException()
        {
        }
    }
}
