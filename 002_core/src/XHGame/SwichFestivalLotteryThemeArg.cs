using OBBENOR;

#if CLIENT 
namespace XHGame{
#endif
/// <summary>
/// 切换节日主题抽奖 参数
/// </summary>
public class SwichFestivalLotteryThemeArg : CData
{
	public int m_nTheme; // 主题对应敕令ID

	public SwichFestivalLotteryThemeArg() 
	{
		m_nTheme = 0;
	}

	public override void Clear()
	{
		m_nTheme = 0;
	}

	public override CData CreateData()
	{
		return new SwichFestivalLotteryThemeArg();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData copy = CreateData();
		((IOctetsStream)os).Marshal((CData)this);
		((IOctetsStream)os).UnMarshal(copy);
		
		return copy;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream tos = (COctetsStream)os;
		((IOctetsStream)tos).Marshal(m_nTheme);		

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream tos = (COctetsStream)os;
		((IOctetsStream)tos).UnMarshal(ref m_nTheme);		

		return os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder tsb = (CStringBuilder)sb;
		((IStringBuilder)tsb).Marshal("SwichFestivalLotteryThemeArg{");
		((IStringBuilder)tsb).Marshal("m_nTheme = ");
		((IStringBuilder)tsb).Marshal(m_nTheme);
		((IStringBuilder)tsb).Marshal("}");
		return sb;
	}

}
#if CLIENT 
}
#endif
