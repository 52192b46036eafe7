/*
 * Builds exceptions whose message text comes from the error-message resources. The base class
 * pairs that text with a NORDENIXExceptionType. Each subclass fixes the type and turns an id and
 * optional format arguments into text through getMsg.getError. String ids are read as given,
 * numeric ids get an "Err" prefix, so the overload chosen decides both the resource key and the
 * fallback text.
 */
using NORDENIX.RESOURCE;
using System;

namespace NORDENIX
{
    public class NORDENIXException : Exception
    {

        /// <summary>
        /// Set only by the constructor and exposed read-only through Type, so handlers can branch
        /// on severity without parsing the message.
        /// </summary>
        private NORDENIXExceptionType _type;

        public NORDENIXException(NORDENIXExceptionType type, string message) : base(message)
        {
            _type = type;
        }

        public NORDENIXExceptionType Type
        {
            get
            {
                return _type;
            }
        }

    }

    public class NORDENIXErrorException : NORDENIXException
    {
        public NORDENIXErrorException(string id) : base(NORDENIXExceptionType.Error, getMsg.getError(id))
        {
        }

        /// <summary>
        /// Numeric ids become "Err" plus the unpadded absolute value, so 1 reads key "Err1", not
        /// "Err0001"; pass the string id to reach padded keys.
        /// </summary>
        public NORDENIXErrorException(int id) : base(NORDENIXExceptionType.Error, getMsg.getError(id))
        {
        }

        public NORDENIXErrorException(string id, params object[] args) : base(NORDENIXExceptionType.Error, getMsg.getError(id, args))
        {
        }

        public NORDENIXErrorException(int id, params object[] args) : base(NORDENIXExceptionType.Error, getMsg.getError(id, args))
        {
        }

    }

    public class NORDENIXExclamationException : NORDENIXException
    {
        public NORDENIXExclamationException(string id) : base(NORDENIXExceptionType.Exclamation, getMsg.getError(id))
        {
        }

        public NORDENIXExclamationException(int id) : base(NORDENIXExceptionType.Exclamation, getMsg.getError(id))
        {
        }

        public NORDENIXExclamationException(string id, params object[] args) : base(NORDENIXExceptionType.Exclamation, getMsg.getError(id, args))
        {
        }

        public NORDENIXExclamationException(int id, params object[] args) : base(NORDENIXExceptionType.Exclamation, getMsg.getError(id, args))
        {
        }

    }

    public class NORDENIXNoneException : NORDENIXException
    {
        public NORDENIXNoneException(string id) : base(NORDENIXExceptionType.None, getMsg.getError(id))
        {
        }

        /// <summary>
        /// The short is widened to int to reach the numeric getError overload, so a missing key
        /// passes a null message to the base instead of the id.
        /// </summary>
        public NORDENIXNoneException(short id) : base(NORDENIXExceptionType.None, getMsg.getError((int)id))
        {
        }

        public NORDENIXNoneException(string id, params object[] args) : base(NORDENIXExceptionType.None, getMsg.getError(id, args))
        {
        }

        public NORDENIXNoneException(short id, params object[] args) : base(NORDENIXExceptionType.None, getMsg.getError((int)id, args))
        {
        }

    }

}
