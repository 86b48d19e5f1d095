/*
 * Plain in-process interface with no gRPC attributes, exposing one predicate that accepts or
 * rejects a key.
 */
namespace CYVITIX.Analytics.Contract.Services;

public interface IApiKeyValidation
{
    bool IsValidApiKey(string userApiKey);
}
