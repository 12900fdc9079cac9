using System;

namespace CytaNex.IF
{
    /// <summary>
    ///     Base exception for this namespace.
    /// </summary>
    public class TSEException : Exception
    {
        /// <inheritdoc />
        public TSEException(string pMessage)
            : base(pMessage)
        {
        }
    }

    /// <summary>
    ///     ErrorIdNotFound exception
    /// </summary>
    public class ErrorIdNotFound : TSEException
    {
        /// <inheritdoc />
        public ErrorIdNotFound(string pMessage)
            : base(pMessage)
        {
        }
    }
///<inheritdoc cref="TSEException"/>
    public class ErrorTransactionIDNotFound : TSEException
    {
        /// <inheritdoc />
        public ErrorTransactionIDNotFound(string pMessage)
            : base(pMessage)
        {
        }
    }

///<inheritdoc cref="TSEException"/>
    public class ErrorNoDataAvailable : TSEException
    {
        /// <inheritdoc />
        public ErrorNoDataAvailable(string pMessage)
            : base(pMessage)
        {
        }
    }

///<inheritdoc cref="TSEException"/>
    public class ErrorTooManyRecords : TSEException
    {
        /// <inheritdoc />
        public ErrorTooManyRecords(string pMessage)
            : base(pMessage)
        {
        }
    }

///<inheritdoc cref="TSEException"/>
    public class ErrorParameterMissmatch : TSEException
    {
        /// <inheritdoc />
        public ErrorParameterMissmatch(string pMessage)
            : base(pMessage)
        {
        }
    }

///<inheritdoc cref="TSEException"/>
    public class ErrorStartTransactionFailedException : TSEException
    {
        /// <inheritdoc />
        public ErrorStartTransactionFailedException(string pMessage)
            : base(pMessage)
        {
        }
    }

///<inheritdoc cref="TSEException"/>
    public class ErrorUpdateTransactionException : TSEException
    {
        /// <inheritdoc />
        public ErrorUpdateTransactionException(string pMessage)
            : base(pMessage)
        {
        }
    }

///<inheritdoc cref="TSEException"/>
    public class ErrorFinishTransactionException : TSEException
    {
        /// <inheritdoc />
        public ErrorFinishTransactionException(string pMessage)
            : base(pMessage)
        {
        }
    }

///<inheritdoc cref="TSEException"/>
    public class ErrorRetrieveLogMessageFailed : TSEException
    {
        /// <inheritdoc />
        public ErrorRetrieveLogMessageFailed(string pMessage)
            : base(pMessage)
        {
        }
    }

///<inheritdoc cref="TSEException"/>
    public class ErrorStorageFailure : TSEException
    {
        /// <inheritdoc />
        public ErrorStorageFailure(string pMessage)
            : base(pMessage)
        {
        }
    }

///<inheritdoc cref="TSEException"/>
    public class ErrorNoLogMessage : TSEException
    {
        /// <inheritdoc />
        public ErrorNoLogMessage(string pMessage)
            : base(pMessage)
        {
        }
    }

///<inheritdoc cref="TSEException"/>
    public class ErrorReadingLogMessage : TSEException
    {
        /// <inheritdoc />
        public ErrorReadingLogMessage(string pMessage)
            : base(pMessage)
        {
        }
    }
}
