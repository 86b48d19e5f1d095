/*
 * Implements IModule without adding any members of its own.
 */
using ServiceRegister;

namespace CYVITIX.Analytics.Contract;

public class AnalyticsModule : IModule
{

}
