namespace Model.ConstDefine
{
	/// <summary>
	/// Action ids the store sign-in code sends by name; each is an action that also goes by its number.
	/// </summary>
	public enum ClientOpcode
	{
		ClientOpcode_VerifyPurchase = 1160,	// 收据校验, as Action1160
		OtherPlatformCheck = 10017,			// 第三方登录, as Action10017
	}
}
