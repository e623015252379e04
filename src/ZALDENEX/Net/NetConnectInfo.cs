using System;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Where and what one request posts.
	/// </summary>
	public class NetConnectInfo
	{
		public NetConnectInfo( ReqApiBase api, string url )
		{
			Api = api;
			Url = url;
		}

		public ReqApiBase Api { get; private set; }
		public string Url { get; private set; }

		/// <summary>
		/// The request's public fields as an application/x-www-form-urlencoded body: name=value
		/// joined by '&amp;', every value escaped once. Numbers are decimal, int arrays are joined
		/// by ',', and a null string is sent empty.
		/// </summary>
		public byte[] GetPostData()
		{
			StringBuilder body = new StringBuilder();
			foreach( FieldInfo field in Api.GetType().GetFields( BindingFlags.Public | BindingFlags.Instance ) ) {
				object value = field.GetValue( Api );
				int[] list = value as int[];
				string text = ( list != null )
					? string.Join( ",", Array.ConvertAll( list, i => i.ToString( CultureInfo.InvariantCulture ) ) )
					: Convert.ToString( value, CultureInfo.InvariantCulture );
				if( body.Length > 0 ) {
					body.Append( '&' );
				}
				body.Append( field.Name ).Append( '=' ).Append( Uri.EscapeDataString( text ) );
			}
			return Encoding.UTF8.GetBytes( body.ToString() );
		}
	}
}
