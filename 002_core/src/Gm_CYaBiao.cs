/*
 * Named text commands that drive the escort processor returned by CCore.GetYaBiao. Each class
 * derives from OBBENOR.CGMFunc and returns its command word from GetGMFuncName. _DefineParam
 * declares the typed parameters, and _ParseParam reads them with PARSE_PARAM in the same order
 * into fields. _Execute takes the core from pUserData, fetches the processor, and calls one of its
 * methods with those fields. Several commands also check how many raw string arguments were given.
 */
using System;

public class GM_CYaBiao : OBBENOR.CGMFunc
{
    private byte m_btslot;
 
    //--------------------------
    //初始化外挂命令
    public GM_CYaBiao()
    {
        m_btslot = 0;
    }
    //定义命令字符串
    public override string GetGMFuncName()
    {
        return "CYaBiao";
    }
    //解析参数
    protected override bool _ParseParam()
    {
        // Must stay in the same order as the DEFINE_PARAM list in _DefineParam.
        PARSE_PARAM(out m_btslot);
        return true;
    }
    //动态定义的参数
    protected override void _DefineParam()
    {
        DEFINE_PARAM("byte", "m_btslot");
    }
    //执行外挂方法
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        // The 'as' cast gives null when pUserData is not a CCore, and the next line would then
        // throw NullReferenceException. Callers must pass the core.
        GameCore.CCore pCore = pUserData as GameCore.CCore;
        GameCore.YaBiaoProcessor pYaBiao = (GameCore.YaBiaoProcessor)pCore.GetYaBiao();


        // Exactly one raw argument is required. Any other count returns false without calling
        // CheckBiaoChe.
        if (oVecStringParam.Length != 1)
        {
            return false;
        }
        pYaBiao.CheckBiaoChe(m_btslot);
        return true;
    }
}

/////////////////////////////////////////////////////////////////

public class GM_Gfuchou : OBBENOR.CGMFunc
{
    private int m_nslot;
    private int m_nrobslot;
    //--------------------------
    //初始化外挂命令
    public GM_Gfuchou()
    {
        m_nslot = 0;
        m_nrobslot = 0;
    }
    //定义命令字符串
    public override string GetGMFuncName()
    {
        return "Gfuchou";
    }
    //解析参数
    protected override bool _ParseParam()
    {
        // The two PARSE_PARAM reads pair with the two DEFINE_PARAM entries, slot first and then
        // the robber slot.
        PARSE_PARAM(out m_nslot);
        PARSE_PARAM(out m_nrobslot);
        return true;
    }
    //动态定义的参数
    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nslot");
        DEFINE_PARAM("Int32", "m_nrobslot");
    }
    //执行外挂方法
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        GameCore.CCore pCore = pUserData as GameCore.CCore;
        GameCore.YaBiaoProcessor pYaBiao = (GameCore.YaBiaoProcessor)pCore.GetYaBiao();


        RobberBriefInfo robinfo = pYaBiao.GetRevengeInfo(m_nslot, m_nrobslot);
        return true;
    }
}

/////////////////////////////////////////////////////////////////

public class GM_Ghubiao : OBBENOR.CGMFunc
{
    private int m_nslot;
    private int m_neventslot;

    //--------------------------
    //初始化外挂命令
    public GM_Ghubiao()
    {
        m_nslot = 0;
        m_neventslot = 0;
    }
    //定义命令字符串
    public override string GetGMFuncName()
    {
        return "Ghubiao";
    }
    //解析参数
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nslot);
        PARSE_PARAM(out m_neventslot);
        return true;
    }
    //动态定义的参数
    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nslot");
        DEFINE_PARAM("Int32", "m_neventslot");
    }
    //执行外挂方法
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        GameCore.CCore pCore = pUserData as GameCore.CCore;
        GameCore.YaBiaoProcessor pYaBiao = (GameCore.YaBiaoProcessor)pCore.GetYaBiao();


        // The slot is narrowed to byte, so values wrap: 256 becomes 0. A missing event returns
        // false before any string is built.
        HuBiaoEvent hbevent = pYaBiao.GetHuBiaoEvent((byte)m_nslot,m_neventslot);
        if (null == hbevent)
        {
            return false;
        }
        pYaBiao.MakeHuBiaoString(hbevent);
        return true;
    }
}

/////////////////////////////////////////////////////////////////

public class GM_PYaBiao : OBBENOR.CGMFunc
{
    //--------------------------
    //初始化外挂命令
    public GM_PYaBiao()
    {
    }
    //定义命令字符串
    public override string GetGMFuncName()
    {
        return "PYaBiao";
    }
    //解析参数
    protected override bool _ParseParam()
    {
        return true;
    }
    //动态定义的参数
    protected override void _DefineParam()
    {
    }
    //执行外挂方法
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        GameCore.CCore pCore = pUserData as GameCore.CCore;
        GameCore.YaBiaoProcessor pYaBiao = (GameCore.YaBiaoProcessor)pCore.GetYaBiao();
        // Takes no parameters; it only calls the processor's debug method.
        pYaBiao.debug();
        return true;
    }
}

/////////////////////////////////////////////////////////////////

public class GM_RJieBiao : OBBENOR.CGMFunc
{
    //--------------------------
    //初始化外挂命令
    public GM_RJieBiao()
    {
    }
    //定义命令字符串
    public override string GetGMFuncName()
    {
        return "RJieBiao";
    }
    //解析参数
    protected override bool _ParseParam()
    {
        return true;
    }
    //动态定义的参数
    protected override void _DefineParam()
    {
    }
    //执行外挂方法
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        GameCore.CCore pCore = pUserData as GameCore.CCore;
        GameCore.YaBiaoProcessor pYaBiao = (GameCore.YaBiaoProcessor)pCore.GetYaBiao();
        // Takes no parameters and asks the processor for a new request of this kind.
        pYaBiao.RequestNewJieBiao();
        return true;
    }
}

/////////////////////////////////////////////////////////////////

public class GM_SetYaBiaoteam : OBBENOR.CGMFunc
{
    private int m_nhero1;
    private int m_nhero2;
    private int m_nhero3;
    private int m_nhero4;

    //--------------------------
    //初始化外挂命令
    public GM_SetYaBiaoteam()
    {
        m_nhero1 = 0;
        m_nhero2 = 0;
        m_nhero3 = 0;
        m_nhero4 = 0;
    }
    //定义命令字符串
    public override string GetGMFuncName()
    {
        return "SetYaBiaoteam";
    }
    //解析参数
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nhero1);
        PARSE_PARAM(out m_nhero2);
        PARSE_PARAM(out m_nhero3);
        PARSE_PARAM(out m_nhero4);
        return true;
    }
    //动态定义的参数
    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nhero1");
        DEFINE_PARAM("Int32", "m_nhero2");
        DEFINE_PARAM("Int32", "m_nhero3");
        DEFINE_PARAM("Int32", "m_nhero4");
    }
    //执行外挂方法
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        GameCore.CCore pCore = pUserData as GameCore.CCore;
        GameCore.YaBiaoProcessor pYaBiao = (GameCore.YaBiaoProcessor)pCore.GetYaBiao();

        HeroTeamInfo teaminfo = new HeroTeamInfo();


        // At least one raw argument is required. The raw argument count then decides how many of
        // the four parsed hero IDs go into the team: with two arguments, only hero1 and hero2 are
        // added.
        if (oVecStringParam.Length < 1)
        {
            return false;
        }

        if (oVecStringParam.Length > 0)
        {
            // Each signed hero value is cast to uint, so a negative input becomes a large unsigned
            // ID.
            teaminfo.m_oHeros.Add((uint)m_nhero1);
        }
        if (oVecStringParam.Length > 1)
        {
            teaminfo.m_oHeros.Add((uint)m_nhero2);
        }
        if (oVecStringParam.Length > 2)
        {
            teaminfo.m_oHeros.Add((uint)m_nhero3);
        }
        if (oVecStringParam.Length > 3)
        {
            teaminfo.m_oHeros.Add((uint)m_nhero4);
        }

        // Only the hero list is passed on; the HeroTeamInfo wrapper is discarded.
        pYaBiao.SetRobTeams(teaminfo.m_oHeros);
        return true;
    }
}

/////////////////////////////////////////////////////////////////

public class GM_Sfuchou : OBBENOR.CGMFunc
{
    private int m_nslot;
    private int m_nrobslot;
    //--------------------------
    //初始化外挂命令
    public GM_Sfuchou()
    {
        m_nslot = 0;
        m_nrobslot = 0;
    }
    //定义命令字符串
    public override string GetGMFuncName()
    {
        return "Sfuchou";
    }
    //解析参数
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nslot);
        PARSE_PARAM(out m_nrobslot);
        return true;
    }
    //动态定义的参数
    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nslot");
        DEFINE_PARAM("Int32", "m_nrobslot");
    }
    //执行外挂方法
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        GameCore.CCore pCore = pUserData as GameCore.CCore;
        GameCore.YaBiaoProcessor pYaBiao = (GameCore.YaBiaoProcessor)pCore.GetYaBiao();


        // Passes both slot values unchanged to StartRevenge.
        pYaBiao.StartRevenge(m_nslot,m_nrobslot);
        return true;
    }
}

/////////////////////////////////////////////////////////////////

public class GM_Shubiao : OBBENOR.CGMFunc
{
    private int m_nslot;
    private int m_neventslot;

    //--------------------------
    //初始化外挂命令
    public GM_Shubiao()
    {
        m_nslot = 0;
        m_neventslot = 0;
    }
    //定义命令字符串
    public override string GetGMFuncName()
    {
        return "Shubiao";
    }
    //解析参数
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nslot);
        PARSE_PARAM(out m_neventslot);
        return true;
    }
    //动态定义的参数
    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nslot");
        DEFINE_PARAM("Int32", "m_neventslot");
    }
    //执行外挂方法
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        GameCore.CCore pCore = pUserData as GameCore.CCore;
        GameCore.YaBiaoProcessor pYaBiao = (GameCore.YaBiaoProcessor)pCore.GetYaBiao();


        // Same lookup as Ghubiao: the slot is narrowed to byte, and a missing event returns false.
        HuBiaoEvent hbevent = pYaBiao.GetHuBiaoEvent((byte)m_nslot, m_neventslot);
        if (null == hbevent)
        {
            return false;
        }
        pYaBiao.MakeHuBiaoString(hbevent);
        return true;
    }
}

/////////////////////////////////////////////////////////////////

public class GM_SJieBiao : OBBENOR.CGMFunc
{
    //--------------------------
    //初始化外挂命令
    public GM_SJieBiao()
    {
    }
    //定义命令字符串
    public override string GetGMFuncName()
    {
        return "SJieBiao";
    }
    //解析参数
    protected override bool _ParseParam()
    {
        return true;
    }
    //动态定义的参数
    protected override void _DefineParam()
    {
    }
    //执行外挂方法
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        GameCore.CCore pCore = pUserData as GameCore.CCore;
        GameCore.YaBiaoProcessor pYaBiao = (GameCore.YaBiaoProcessor)pCore.GetYaBiao();
        // Takes no parameters and calls StartJieBiao directly.
        pYaBiao.StartJieBiao();
        return true;
    }
}

/////////////////////////////////////////////////////////////////

public class GM_SYaBiao : OBBENOR.CGMFunc
{
    private byte m_btslot;
    private int m_ntimelevel;
    private bool m_bselgold;
    private int m_nhero1;
    private int m_nhero2;
    private int m_nhero3;
    private int m_nhero4;

    //--------------------------
    //初始化外挂命令
    public GM_SYaBiao()
    {
        m_btslot = 0;
        m_ntimelevel = 0;
        m_bselgold = false;
        m_nhero1 = 0;
        m_nhero2 = 0;
        m_nhero3 = 0;
        m_nhero4 = 0;
    }
    //定义命令字符串
    public override string GetGMFuncName()
    {
        return "SYaBiao";
    }
    //解析参数
    protected override bool _ParseParam()
    {
        // Seven values are read in the order slot, time level, gold flag and four hero IDs. This
        // matches _DefineParam.
        PARSE_PARAM(out m_btslot);
        PARSE_PARAM(out m_ntimelevel);
        PARSE_PARAM(out m_bselgold);
        PARSE_PARAM(out m_nhero1);
        PARSE_PARAM(out m_nhero2);
        PARSE_PARAM(out m_nhero3);
        PARSE_PARAM(out m_nhero4);
        return true;
    }
    //动态定义的参数
    protected override void _DefineParam()
    {
        DEFINE_PARAM("byte", "m_btslot");
        DEFINE_PARAM("Int32", "m_ntimelevel");
        DEFINE_PARAM("bool", "m_bselgold");
        DEFINE_PARAM("Int32", "m_nhero1");
        DEFINE_PARAM("Int32", "m_nhero2");
        DEFINE_PARAM("Int32", "m_nhero3");
        DEFINE_PARAM("Int32", "m_nhero4");        
    }
    //执行外挂方法
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        GameCore.CCore pCore = pUserData as GameCore.CCore;
        GameCore.YaBiaoProcessor pYaBiao = (GameCore.YaBiaoProcessor)pCore.GetYaBiao();

        HeroTeamInfo teaminfo = new HeroTeamInfo();


        // The first three raw arguments are slot, time level and gold flag, so at least four are
        // needed to name one hero. Each extra argument adds one more: five arguments give two
        // heroes, and seven or more give all four.
        if (oVecStringParam.Length < 4)
        {
            return false;
        }

        byte slot = m_btslot;
        int timelevel = m_ntimelevel;
        bool selgold = m_bselgold;
        if (oVecStringParam.Length > 3)
        {
            teaminfo.m_oHeros.Add((uint)m_nhero1);
        }
        if (oVecStringParam.Length > 4)
        {
            teaminfo.m_oHeros.Add((uint)m_nhero2);
        }
        if (oVecStringParam.Length > 5)
        {
            teaminfo.m_oHeros.Add((uint)m_nhero3);
        }
        if (oVecStringParam.Length > 6)
        {
            teaminfo.m_oHeros.Add((uint)m_nhero4);
        }

        // Passes the whole HeroTeamInfo along with the three settings, unlike SetYaBiaoteam, which
        // passes only the hero list.
        pYaBiao.StartYaBiao(slot,timelevel,selgold,teaminfo);
        return true;
    }
}
