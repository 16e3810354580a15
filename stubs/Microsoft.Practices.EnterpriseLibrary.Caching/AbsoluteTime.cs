// Stand-in for Enterprise Library's Caching block (Microsoft.Practices.EnterpriseLibrary.Caching): the
// expiration at a fixed point in time.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Caching.Expirations
{
	public interface ICacheItemExpiration
	{
		bool HasExpired();
	}

	public class AbsoluteTime : ICacheItemExpiration
	{
		private DateTime m_AbsoluteExpirationTime;

		public AbsoluteTime(DateTime absoluteTime)
		{
			m_AbsoluteExpirationTime = absoluteTime.ToUniversalTime();
		}

		public bool HasExpired()
		{
			return DateTime.UtcNow >= m_AbsoluteExpirationTime;
		}
	}
}
