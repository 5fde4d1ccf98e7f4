/*
 * Makes a chat query for a named API, its key and options.
 */
namespace IxvoNo.Llm;

public interface ILlmQueryFactory
{
    ILlmQuery Create(string apiName, string apiKey, LLmQueryOptions queryOptions);
}
