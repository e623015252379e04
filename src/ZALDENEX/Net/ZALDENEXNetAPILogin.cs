using System;
using ZALDENEX.Net;

/// <summary>Login-time bonuses and the user's birth registration.</summary>
public class ZALDENEXNetAPILogin
{
	public void RequestLoginBonusGain( Action<bool> didEnd )
	{
		ZALDENEXNetAPI.Send( NetCommand.REQ_API_LOGINBONUS_GAIN.ToRequest(), didEnd );
	}

	/// <summary>didEnd also gets the present granted by the login campaign (null if none).</summary>
	public void RequestLoginCampaignGain( Action<bool, RocPresentInfo> didEnd )
	{
		NetCommand.REQ_API_LOGINCAMPAIGN_GAIN.ToRequest().ConnectToServer( res => {
			didEnd( !res.IsError, res.Find( ServerClassCode.RocPresentInfo ) as RocPresentInfo );
		} );
	}

	/// <summary>birthDayType: 0 under twenty, 1 twenty or older.</summary>
	public void RequestUserRegisterBirthDatetime( int birthDayType, Action<bool> didEnd )
	{
		ReqApiUserRegisterBirthDatetime req = (ReqApiUserRegisterBirthDatetime)NetCommand.REQ_API_USER_REGISTER_BIRTH_DATETIME.ToRequest();
		req.birth_type = birthDayType;
		ZALDENEXNetAPI.Send( req, didEnd );
	}
}
