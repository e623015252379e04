// Stand-in for the Adjust SDK (com.adjust.sdk): one event with its token and optional revenue.
namespace com.adjust.sdk
{
	public class AdjustEvent
	{
		private string m_EventToken;
		private double m_Revenue;
		private string m_Currency;

		public AdjustEvent( string eventToken )
		{
			m_EventToken = eventToken;
		}

		public void setRevenue( double amount, string currency )
		{
			m_Revenue = amount;
			m_Currency = currency;
		}
	}
}
