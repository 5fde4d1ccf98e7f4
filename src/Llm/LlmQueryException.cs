namespace IxvoNo.Llm;

/// <summary>
/// A failed query; Status is the service's HTTP status, or 0 when no response came.
/// </summary>
public class LlmQueryException : Exception
{
    public LlmQueryException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public LlmQueryException(string message, int status, Exception innerException) : base(message, innerException)
    {
        Status = status;
    }

    public int Status { get; }
}
