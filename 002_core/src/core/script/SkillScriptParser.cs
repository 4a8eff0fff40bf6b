/*
 * Registers script-callable function factories with the base parser under fixed names, and carries
 * a generator that writes documentation and registration code from reflected types. The generator
 * runs in three steps that must come in order: BeginDoc creates six text builders, OutputDoc
 * (called per type, for example through RegisterEnum) appends rows and code lines to them, and
 * EndDoc adds closing text and writes the files. The builders are shared state between these
 * steps, so calling OutputDoc before BeginDoc dereferences null builders. The constructor only
 * runs the fixed registration list in registerIOS and does no generation.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using GameCore;
using core.script.function;
using core.skill;
using System.IO;
using System.Reflection;
using OBBENOR;

namespace core.script
{
	/**
	 * @brief 技能脚本转化类，用于生成脚本函数声明文档等功能.
	 */
	public class SkillScriptParser : ScriptParser
	{
		/// <summary>
		/// Tab-separated rows of the function table, one row per non-enum type passed to OutputDoc,
		/// with the five-column header written by BeginDoc.
		/// </summary>
		StringBuilder funcDoc;
		/// <summary>
		/// Tab-separated enum table: one header row per enum type, then one indented row per enum
		/// value, then a blank line.
		/// </summary>
		StringBuilder enumDoc;
		/// <summary>
		/// C# source text of a registerIOS method wrapped in namespace and class lines; EndDoc
		/// closes the braces and writes it to iosFile.
		/// </summary>
		StringBuilder iosCode;
		/// <summary>
		/// C++ constructor body with RegisterFunction and RegisterEnum calls; EndDoc closes it and
		/// prepends incCode before writing to cppFile.
		/// </summary>
		StringBuilder cppCode;
		/// <summary>
		/// #include lines for the C++ file, one per registered function type, prepended to cppCode
		/// in EndDoc.
		/// </summary>
		StringBuilder incCode;
		/// <summary>
		/// Declaration lines of the form "function &lt;prototype&gt;;" collected from
		/// DocumentAttribute prototypes and written to declaration.zero.
		/// </summary>
		StringBuilder zCode;
		static bool generated = false; ///< 是否已经生成过声明文档了.

		//用这种方式来延迟调用构造函数是为了避免创建一大堆对象却不使用，浪费内存.
		public void registerIOS()
		{
			#region Auto Generate Registions
			// Each key is the name scripts call, and here it equals the class Name; that is the
			// same key shape OutputDoc writes into iosCode (t.Name paired with a factory for
			// t.FullName).
			RegisterFunction("AddAttribute", () => new core.script.function.AddAttribute());
			RegisterFunction("AddAttributeFence", () => new core.script.function.AddAttributeFence());
			RegisterFunction("AddBuff", () => new core.script.function.AddBuff());
			RegisterFunction("AddDamageShield", () => new core.script.function.AddDamageShield());
			RegisterFunction("AddEliteMatchScore", () => new core.script.function.AddEliteMatchScore());
			RegisterFunction("AddHitCombo", () => new core.script.function.AddHitCombo());
			RegisterFunction("AddSP", () => new core.script.function.AddSP());
			RegisterFunction("AddToleranceShield", () => new core.script.function.AddToleranceShield());
			RegisterFunction("Attack", () => new core.script.function.Attack());
			RegisterFunction("BeforeAttack", () => new core.script.function.BeforeAttack());
			RegisterFunction("CalcDirection", () => new core.script.function.CalcDirection());
			RegisterFunction("CalcDistance", () => new core.script.function.CalcDistance());
			RegisterFunction("CalcPos", () => new core.script.function.CalcPos());
			RegisterFunction("CalcUnitDistance", () => new core.script.function.CalcUnitDistance());
			RegisterFunction("CallLua", () => new core.script.function.CallLua());
			RegisterFunction("CastNextSkill", () => new core.script.function.CastNextSkill());
			RegisterFunction("CastSkill", () => new core.script.function.CastSkill());
			RegisterFunction("CastSkillImmediately", () => new core.script.function.CastSkillImmediately());
			RegisterFunction("ConstructorWrapper", () => new core.script.function.ConstructorWrapper());
			RegisterFunction("ConsumeSP", () => new core.script.function.ConsumeSP());
			RegisterFunction("CreateAccountRoleFinder", () => new core.script.function.CreateAccountRoleFinder());
			RegisterFunction("CreateAttributeChangedTrigger", () => new core.script.function.CreateAttributeChangedTrigger());
			RegisterFunction("CreateAttributeChangingTrigger", () => new core.script.function.CreateAttributeChangingTrigger());
			RegisterFunction("CreateBattleRoleFinder", () => new core.script.function.CreateBattleRoleFinder());
			RegisterFunction("CreateBeforeBeDamagedTrigger", () => new core.script.function.CreateBeforeBeDamagedTrigger());
			RegisterFunction("CreateBeforeBeHealedTrigger", () => new core.script.function.CreateBeforeBeHealedTrigger());
			RegisterFunction("CreateBeHealedTrigger", () => new core.script.function.CreateBeHealedTrigger());
			RegisterFunction("CreateBeKilledTrigger", () => new core.script.function.CreateBeKilledTrigger());
			RegisterFunction("CreateBuff", () => new core.script.function.CreateBuff());
			RegisterFunction("CreateBuffStartedTrigger", () => new core.script.function.CreateBuffStartedTrigger());
			RegisterFunction("CreateBuffStartingTrigger", () => new core.script.function.CreateBuffStartingTrigger());
			RegisterFunction("CreateBuffStopTrigger", () => new core.script.function.CreateBuffStopTrigger());
			RegisterFunction("CreateBullet", () => new core.script.function.CreateBullet());
			RegisterFunction("CreateCircleArea", () => new core.script.function.CreateCircleArea());
			RegisterFunction("CreateEnteredSceneTrigger", () => new core.script.function.CreateEnteredSceneTrigger());
			RegisterFunction("CreateHeroChangedTrigger", () => new core.script.function.CreateHeroChangedTrigger());
			RegisterFunction("CreateHeroChangingTrigger", () => new core.script.function.CreateHeroChangingTrigger());
			RegisterFunction("CreateKillUnitTrigger", () => new core.script.function.CreateKillUnitTrigger());
			RegisterFunction("CreateLeavingSceneTrigger", () => new core.script.function.CreateLeavingSceneTrigger());
			RegisterFunction("CreateMultiArea", () => new core.script.function.CreateMultiArea());
			RegisterFunction("CreateMultiUnitFinder", () => new core.script.function.CreateMultiUnitFinder());
			RegisterFunction("CreatePieArea", () => new core.script.function.CreatePieArea());
			RegisterFunction("CreatePos", () => new core.script.function.CreatePos());
			RegisterFunction("CreateProbabilityTrigger", () => new core.script.function.CreateProbabilityTrigger());
			RegisterFunction("CreateRectangleArea", () => new core.script.function.CreateRectangleArea());
			RegisterFunction("CreateRingArea", () => new core.script.function.CreateRingArea());
			RegisterFunction("CreateSceneUnitFinder", () => new core.script.function.CreateSceneUnitFinder());
			RegisterFunction("CreateSectorArea", () => new core.script.function.CreateSectorArea());
			RegisterFunction("CreateSelectedUnitFinder", () => new core.script.function.CreateSelectedUnitFinder());
			RegisterFunction("CreateSkill", () => new core.script.function.CreateSkill());
			RegisterFunction("CreateSkillBeforeBeHitTrigger", () => new core.script.function.CreateSkillBeforeBeHitTrigger());
			RegisterFunction("CreateSkillBeforeHitTrigger", () => new core.script.function.CreateSkillBeforeHitTrigger());
			RegisterFunction("CreateSkillBeHitTrigger", () => new core.script.function.CreateSkillBeHitTrigger());
			RegisterFunction("CreateSkillEffectTimer", () => new core.script.function.CreateSkillEffectTimer());
			RegisterFunction("CreateSkillHitTrigger", () => new core.script.function.CreateSkillHitTrigger());
			RegisterFunction("CreateSkillStartedTrigger", () => new core.script.function.CreateSkillStartedTrigger());
			RegisterFunction("CreateStatusChangedTrigger", () => new core.script.function.CreateStatusChangedTrigger());
			RegisterFunction("CreateTimer", () => new core.script.function.CreateTimer());
			RegisterFunction("CreateTimerTrigger", () => new core.script.function.CreateTimerTrigger());
			RegisterFunction("CreateTrigger", () => new core.script.function.CreateTrigger());
			RegisterFunction("CreateUnitDiedTrigger", () => new core.script.function.CreateUnitDiedTrigger());
			RegisterFunction("CreateUniverseArea", () => new core.script.function.CreateUniverseArea());
			RegisterFunction("DelayAction", () => new core.script.function.DelayAction());
			RegisterFunction("DestroyBullet", () => new core.script.function.DestroyBullet());
			RegisterFunction("DismissUnit", () => new core.script.function.DismissUnit());
			RegisterFunction("DOT", () => new core.script.function.DOT());
			RegisterFunction("DOTBuffOwner", () => new core.script.function.DOTBuffOwner());
			RegisterFunction("FindUnits", () => new core.script.function.FindUnits());
			RegisterFunction("FlyingBody", () => new core.script.function.FlyingBody());
			RegisterFunction("Functor", () => new core.script.function.Functor());
			RegisterFunction("GetAccountRoles", () => new core.script.function.GetAccountRoles());
			RegisterFunction("GetAreaCenter", () => new core.script.function.GetAreaCenter());
			RegisterFunction("GetAreaDirection", () => new core.script.function.GetAreaDirection());
			RegisterFunction("GetAttribute", () => new core.script.function.GetAttribute());
			RegisterFunction("GetAttributeByType", () => new core.script.function.GetAttributeByType());
			RegisterFunction("GetAttributeSegment", () => new core.script.function.GetAttributeSegment());
			RegisterFunction("GetBattleRoles", () => new core.script.function.GetBattleRoles());
			RegisterFunction("GetBuffByID", () => new core.script.function.GetBuffByID());
			RegisterFunction("GetBuffByType", () => new core.script.function.GetBuffByType());
			RegisterFunction("GetBuffCasterID", () => new core.script.function.GetBuffCasterID());
			RegisterFunction("GetBuffID", () => new core.script.function.GetBuffID());
			RegisterFunction("GetBuffLeftTime", () => new core.script.function.GetBuffLeftTime());
			RegisterFunction("GetBuffLevel", () => new core.script.function.GetBuffLevel());
			RegisterFunction("GetBuffOwner", () => new core.script.function.GetBuffOwner());
			RegisterFunction("GetBuffTotalTime", () => new core.script.function.GetBuffTotalTime());
			RegisterFunction("GetCollectionCount", () => new core.script.function.GetCollectionCount());
			RegisterFunction("GetCurrentHero", () => new core.script.function.GetCurrentHero());
			RegisterFunction("GetCurrentSkillSection", () => new core.script.function.GetCurrentSkillSection());
			RegisterFunction("GetCurrentSkillUnmappedID", () => new core.script.function.GetCurrentSkillUnmappedID());
			RegisterFunction("GetCurrentTime", () => new core.script.function.GetCurrentTime());
			RegisterFunction("GetEliteMatchSupportDegree", () => new core.script.function.GetEliteMatchSupportDegree());
			RegisterFunction("GetEnumerator", () => new core.script.function.GetEnumerator());
			RegisterFunction("GetFactionID", () => new core.script.function.GetFactionID());
			RegisterFunction("GetFightingGrade", () => new core.script.function.GetFightingGrade());
			RegisterFunction("GetFriendshipLevel", () => new core.script.function.GetFriendshipLevel());
			RegisterFunction("GetGameCore", () => new core.script.function.GetGameCore());
			RegisterFunction("GetHeroKungfuLevel", () => new core.script.function.GetHeroKungfuLevel());
			RegisterFunction("GetHeroStarLevel", () => new core.script.function.GetHeroStarLevel());
			RegisterFunction("GetHeroType", () => new core.script.function.GetHeroType());
			RegisterFunction("GetHitCombo", () => new core.script.function.GetHitCombo());
			RegisterFunction("GetInitAttrValue", () => new core.script.function.GetInitAttrValue());
			RegisterFunction("GetNpcType", () => new core.script.function.GetNpcType());
			RegisterFunction("GetOwnerID", () => new core.script.function.GetOwnerID());
			RegisterFunction("GetRandomNumber", () => new core.script.function.GetRandomNumber());
			RegisterFunction("GetRelation", () => new core.script.function.GetRelation());
			RegisterFunction("GetScene", () => new core.script.function.GetScene());
			RegisterFunction("GetSceneCreatedTime", () => new core.script.function.GetSceneCreatedTime());
			RegisterFunction("GetSelectedUnit", () => new core.script.function.GetSelectedUnit());
			RegisterFunction("GetSkillCaster", () => new core.script.function.GetSkillCaster());
			RegisterFunction("GetSkillID", () => new core.script.function.GetSkillID());
			RegisterFunction("GetSkillLevel", () => new core.script.function.GetSkillLevel());
			RegisterFunction("GetStorage", () => new core.script.function.GetStorage());
			RegisterFunction("GetSuitLevel", () => new core.script.function.GetSuitLevel());
			RegisterFunction("GetTotalSkillLevel", () => new core.script.function.GetTotalSkillLevel());
			RegisterFunction("GetUnitBeHitSP", () => new core.script.function.GetUnitBeHitSP());
			RegisterFunction("GetUnitByID", () => new core.script.function.GetUnitByID());
			RegisterFunction("GetUnitDeadSP", () => new core.script.function.GetUnitDeadSP());
			RegisterFunction("GetUnitDirection", () => new core.script.function.GetUnitDirection());
			RegisterFunction("GetUnitHitSP", () => new core.script.function.GetUnitHitSP());
			RegisterFunction("GetUnitID", () => new core.script.function.GetUnitID());
			RegisterFunction("GetUnitMoveState", () => new core.script.function.GetUnitMoveState());
			RegisterFunction("GetUnitPos", () => new core.script.function.GetUnitPos());
			RegisterFunction("GetUnitRadius", () => new core.script.function.GetUnitRadius());
			RegisterFunction("GetUnitsByBuffID", () => new core.script.function.GetUnitsByBuffID());
			RegisterFunction("GetUnitSex", () => new core.script.function.GetUnitSex());
			RegisterFunction("GetUnitTemplateID", () => new core.script.function.GetUnitTemplateID());
			RegisterFunction("GetUnitType", () => new core.script.function.GetUnitType());
			RegisterFunction("GetWeaponBuffLevel", () => new core.script.function.GetWeaponBuffLevel());
			RegisterFunction("GetYokeLevel", () => new core.script.function.GetYokeLevel());
			RegisterFunction("HasBuffID", () => new core.script.function.HasBuffID());
			RegisterFunction("HasBuffType", () => new core.script.function.HasBuffType());
			RegisterFunction("HasStatus", () => new core.script.function.HasStatus());
			RegisterFunction("HitBack", () => new core.script.function.HitBack());
			RegisterFunction("HitFly", () => new core.script.function.HitFly());
			RegisterFunction("ImmunizeBuffType", () => new core.script.function.ImmunizeBuffType());
			RegisterFunction("ImportObject", () => new core.script.function.ImportObject());
			RegisterFunction("InstallBuffTrigger", () => new core.script.function.InstallBuffTrigger());
			RegisterFunction("IsClient", () => new core.script.function.IsClient());
			RegisterFunction("IsOwnerID", () => new core.script.function.IsOwnerID());
			RegisterFunction("IsUnitDead", () => new core.script.function.IsUnitDead());
			RegisterFunction("LambdaFunction", () => new core.script.function.LambdaFunction());
			RegisterFunction("LearnSkill", () => new core.script.function.LearnSkill());
			RegisterFunction("MapSkill", () => new core.script.function.MapSkill());
			RegisterFunction("Max", () => new core.script.function.Max());
			RegisterFunction("MethodWrapper", () => new core.script.function.MethodWrapper());
			RegisterFunction("Min", () => new core.script.function.Min());
			RegisterFunction("MoveNext", () => new core.script.function.MoveNext());
			RegisterFunction("Print", () => new core.script.function.Print());
			RegisterFunction("RecoverableAddAttribute", () => new core.script.function.RecoverableAddAttribute());
			RegisterFunction("RecoverableSetAttribute", () => new core.script.function.RecoverableSetAttribute());
			RegisterFunction("RemoveBuffID", () => new core.script.function.RemoveBuffID());
			RegisterFunction("RemoveBuffType", () => new core.script.function.RemoveBuffType());
			RegisterFunction("RequestClientSkill", () => new core.script.function.RequestClientSkill());
			RegisterFunction("ResetSkillLevel", () => new core.script.function.ResetSkillLevel());
			RegisterFunction("RotateDirection", () => new core.script.function.RotateDirection());
			RegisterFunction("ScaleSkillTime", () => new core.script.function.ScaleSkillTime());
			RegisterFunction("ScaleUnit", () => new core.script.function.ScaleUnit());
			RegisterFunction("SetAttribute", () => new core.script.function.SetAttribute());
			RegisterFunction("SetAttributeFence", () => new core.script.function.SetAttributeFence());
			RegisterFunction("SetCoolDownCoef", () => new core.script.function.SetCoolDownCoef());
			RegisterFunction("SetFactionID", () => new core.script.function.SetFactionID());
			RegisterFunction("SetHeroStarLevel", () => new core.script.function.SetHeroStarLevel());
			RegisterFunction("SetSkillCDLeftTime", () => new core.script.function.SetSkillCDLeftTime());
			RegisterFunction("SetSkillCDSpeed", () => new core.script.function.SetSkillCDSpeed());
			RegisterFunction("SetSkillCoolDown", () => new core.script.function.SetSkillCoolDown());
			RegisterFunction("SetUnitDirection", () => new core.script.function.SetUnitDirection());
			RegisterFunction("SetUnitStatus", () => new core.script.function.SetUnitStatus());
			RegisterFunction("SkillCharge", () => new core.script.function.SkillCharge());
			RegisterFunction("SkillDown", () => new core.script.function.SkillDown());
			RegisterFunction("SkillFloat", () => new core.script.function.SkillFloat());
			RegisterFunction("SkillForward", () => new core.script.function.SkillForward());
			RegisterFunction("SkillHeal", () => new core.script.function.SkillHeal());
			RegisterFunction("SkillHurt", () => new core.script.function.SkillHurt());
			RegisterFunction("StartSkillCoolDown", () => new core.script.function.StartSkillCoolDown());
			RegisterFunction("StopMoving", () => new core.script.function.StopMoving());
			RegisterFunction("SummonUnit", () => new core.script.function.SummonUnit());
			RegisterFunction("SystemMsg", () => new core.script.function.SystemMsg());
			// Enum entries use the enum type's Name as key and a GetEnum<T> factory, the same pair
			// RegisterEnum registers and OutputDoc emits for enum types.
			RegisterFunction("EAttribute", () => new core.script.function.GetEnum<EAttribute>());
			RegisterFunction("UnitFinderMode", () => new core.script.function.GetEnum<UnitFinderMode>());
			RegisterFunction("ESkillChargeType", () => new core.script.function.GetEnum<ESkillChargeType>());
			RegisterFunction("ESkillResult", () => new core.script.function.GetEnum<ESkillResult>());
			RegisterFunction("EUnitType", () => new core.script.function.GetEnum<EUnitType>());
			RegisterFunction("ENpcType", () => new core.script.function.GetEnum<ENpcType>());
			RegisterFunction("EUnitStatus", () => new core.script.function.GetEnum<EUnitStatus>());
			RegisterFunction("EBuffSource", () => new core.script.function.GetEnum<core.buff.EBuffSource>());
			RegisterFunction("EDamageType", () => new core.script.function.GetEnum<EDamageType>());
			RegisterFunction("EShieldType", () => new core.script.function.GetEnum<core.unit.EShieldType>());
			RegisterFunction("EBattleRelation", () => new core.script.function.GetEnum<EBattleRelation>());
			RegisterFunction("EBulletActionType", () => new core.script.function.GetEnum<GameCore.EBulletActionType>());
			RegisterFunction("EAttributeFrom", () => new core.script.function.GetEnum<GameCore.EAttributeFrom>());
			RegisterFunction("EMoveState", () => new core.script.function.GetEnum<EMoveState>());
			RegisterFunction("ESex", () => new core.script.function.GetEnum<ESex>());
			RegisterFunction("EShowMessage", () => new core.script.function.GetEnum<core.unit.EShowMessage>());
			RegisterFunction("EHeroType", () => new core.script.function.GetEnum<EHeroType>());
			RegisterFunction("EHealSource", () => new core.script.function.GetEnum<core.script.function.EHealSource>());
			#endregion
		}

		/// <summary>
		/// Relative path, resolved against the process's current directory; EndDoc compares the
		/// file with iosCode and rewrites it only when the text differs.
		/// </summary>
		String iosFile = "..\\..\\code\\client\\core\\script\\SkillScriptParser.ios.cs";
		/// <summary>
		/// Relative path for the generated C++ registration file; it is compared and rewritten in
		/// EndDoc after iosFile, inside the same try block.
		/// </summary>
		String cppFile = "..\\..\\code\\server\\gameserver\\skill\\skillscriptparser.cpp";

		public SkillScriptParser(CCore core)
		{
			// Only the fixed list is registered here; none of the doc builders are created, so no
			// generation happens on construction.
			registerIOS();
		}

		private void RegisterEnum<E>()
		{
			// Registers under the enum type's Name, then appends its docs and code; both builders
			// used by OutputDoc must already exist, so BeginDoc has to run first.
			RegisterFunction(typeof(E).Name, () => new core.script.function.GetEnum<E>());
			OutputDoc(typeof(E));
		}

		private void BeginDoc()
		{
			// Each call replaces all six builders, so running BeginDoc again discards anything
			// appended since the previous call.
			funcDoc = new StringBuilder();
			// Five tab-separated columns; the rows added in OutputDoc always carry five fields to
			// match, either from a DocumentAttribute or the name plus four empty fields.
			funcDoc.AppendLine("函数名原型\t说明\t返回值类型\t参数说明\t举例");

			enumDoc = new StringBuilder();
			enumDoc.AppendLine("枚举类型\t枚举值\t说明");

			// Opens three braces (namespace, class, method) that EndDoc closes in reverse order.
			iosCode = new StringBuilder();
			iosCode.AppendLine("namespace core.script");
			iosCode.AppendLine("{");
			iosCode.AppendLine("    public partial class SkillScriptParser");
			iosCode.AppendLine("    {");
			iosCode.AppendLine("        public void registerIOS()");
			iosCode.AppendLine("        {");

			cppCode = new StringBuilder();
			// The leading empty line ends up between the include block and the constructor once
			// EndDoc inserts incCode at position 0.
			cppCode.AppendLine();
			cppCode.AppendLine("SkillScriptParser::SkillScriptParser()");
			cppCode.AppendLine("{");

			incCode = new StringBuilder();
			incCode.AppendLine("#include \"skillscriptparser.h\"");
			incCode.AppendLine("#include \"enumdef.h\"");
			incCode.AppendLine("#include <script/zero/function/getenum.h>");

			// Starts empty with no header; only prototypes from DocumentAttribute are added.
			zCode = new StringBuilder();
		}

		private void OutputDoc(Type t)
		{
			// Enum types produce enum-table rows, per-value C++ RegisterEnum calls and a GetEnum
			// registration; every other type is treated as a script function.
			if (t.IsEnum) //枚举类的声明文档.
			{
				// Blank line before each enum block in the C++ constructor body.
				cppCode.AppendLine();

				// Only an attribute declared directly on the type is read (inherit false); with
				// none, the description column is left empty.
				DescriptionAttribute da = t.GetCustomAttributes(typeof(DescriptionAttribute), false).SingleOrDefault() as DescriptionAttribute;
				enumDoc.AppendFormat("{0}\t\t{1}\r\n", t.Name, da == null ? "" : da.Description);

				// GetFields with no flags returns the public fields; for an enum that is each
				// named value plus the instance field holding the underlying value, which is
				// marked special name and filtered out below.
				FieldInfo[] fis = t.GetFields();
				foreach (FieldInfo fi in fis)
				{
					if (!fi.IsSpecialName)
					{
						DescriptionAttribute dda = fi.GetCustomAttributes(typeof(DescriptionAttribute), false).SingleOrDefault() as DescriptionAttribute;
						// Without a Description the value's own name fills the third column, so an
						// enum T with value F and no attribute yields the row "\tT.F\tF".
						enumDoc.AppendFormat("\t{0}.{1}\t{2}\r\n", t.Name, fi.Name, dda == null ? fi.Name : dda.Description);

						// Arguments are in swapped order: {1} is the type name and {0} the field,
						// so enum T with value F gives RegisterEnum(T::F, "T.F");.
						cppCode.AppendFormat("    RegisterEnum({1}::{0}, \"{1}.{0}\");\r\n", fi.Name, t.Name);
					}
				}
				// Empty row separates one enum's block from the next in the CSV.
				enumDoc.AppendLine("");

				// FullName is used for the generated type argument so the emitted C# names the
				// enum with its namespace, while the short Name stays the script key.
				iosCode.AppendFormat("            RegisterFunction(\"{0}\", () => new core.script.function.GetEnum<{1}>());\r\n", t.Name, t.FullName);
				// One GetEnum registration per enum, written after all of its value registrations.
				cppCode.AppendFormat("    RegisterFunction<Script::Zero::GetEnum>(\"{0}\");\r\n", t.Name);
			}
			else //脚本函数的声明文档.
			{
				// Attributes are read without inheritance, so a DocumentAttribute only on a base
				// class is not found and the type gets the name-only row.
				Object[] attrs = t.GetCustomAttributes(false);

				// Every function type goes into the C# registration text, including the three
				// names that are left out of the C++ output below.
				iosCode.AppendFormat("            RegisterFunction(\"{0}\", () => new {1}());\r\n", t.Name, t.FullName);

				// Functor, Print and LambdaFunction get no C++ registration, include or stub
				// files; every other function type gets all three.
				if (t.Name != "Functor" && t.Name != "Print" && t.Name != "LambdaFunction")
				{
					cppCode.AppendFormat("    RegisterFunction<Script::Skill::{0}>(\"{0}\");\r\n", t.Name);
					// Include file names are the lowercased type name, e.g. AddBuff gives
					// function/addbuff.h.
					incCode.AppendFormat("#include \"function/{0}.h\"\r\n", t.Name.ToLower());
				}

				// Stub generation depends only on whether this header exists; the .cpp path is not
				// checked, and it is opened without append, so an existing .cpp beside a missing
				// header is replaced.
				String file = string.Format(@"..\..\code\server\gameserver\skill\function\{0}.h", t.Name.ToLower());
				if (t.Name != "Functor" && t.Name != "Print" && t.Name != "LambdaFunction" && !File.Exists(file))
				{
					String file_cpp = string.Format(@"..\..\code\server\gameserver\skill\function\{0}.cpp", t.Name.ToLower());

					//原SDSkill这里是生成Unicode格式文件，Zero脚本中的代码不接受修改格式.
					StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8);
					StreamWriter sw_cpp = new StreamWriter(file_cpp, false, Encoding.UTF8);
					// An exact base-type comparison: only direct subclasses of UndoableFunction
					// get the undoable stub, and deeper subclasses fall to the IFunction stub.
					if (t.BaseType == typeof(UndoableFunction))
					{
						// {0} is the uppercased name for the include guard and {1} the class name;
						// doubled braces are literal braces in string.Format.
						sw.Write(string.Format(
                            "#ifndef _H_SKILL_{0}_H_\r\n" +
                            "#define _H_SKILL_{0}_H_\r\n\r\n" +
                            "#include <script/zero/function/undoablefunction.h>\r\n\r\n" +
                            "namespace Script\r\n" +
                            "{{\r\n" +
                            "    namespace Skill\r\n" +
                            "    {{\r\n" +
                            "        class {1} : public Script::Zero::IUndoableFunction\r\n" +
                            "        {{\r\n" +
                            "        public:\r\n" +
                            "            Any Value() override;\r\n" +
                            "            void Do(Script::Zero::Runtime& rt) override;\r\n" +
                            "            void Undo(Script::Zero::Runtime& rt) override;\r\n" +
                            "            Script::Zero::IUndoableFunction* Clone() override;\r\n\r\n" +
                            "        protected:\r\n" +
                            "            bool _OnInit() override;\r\n" +
                            "        }};\r\n" +
                            "    }}\r\n" +
                            "}}\r\n\r\n" +
                            "#endif //_H_SKILL_{0}_H_\r\n",
                            t.Name.ToUpper(), t.Name));

						// {0} is the lowercased name so the .cpp includes the header under the
						// same file name chosen on the header path above.
						sw_cpp.Write(string.Format(
                            "#include \"{0}.h\"\r\n" +
                            "#include <script/zero/runtime.h>\r\n" +
                            "#include <common/log/log.h>\r\n\r\n" +
                            "namespace Script\r\n" +
                            "{{\r\n" +
                            "    namespace Skill\r\n" +
                            "    {{\r\n" +
                            "        bool {1}::_OnInit()\r\n" +
                            "        {{\r\n" +
                            "            LOG_CRI(\"Not implement: {1}\");\r\n" +
                            "            return true;\r\n" +
                            "        }}\r\n\r\n" +
                            "        Any {1}::Value()\r\n" +
                            "        {{\r\n" +
                            "            return Any();\r\n" +
                            "        }}\r\n\r\n" +
                            "        void {1}::Do(Script::Zero::Runtime& rt)\r\n" +
                            "        {{\r\n" +
                            "            LOG_CRI(\"Not implement: {1}\");\r\n" +
                            "        }}\r\n\r\n" +
                            "        void {1}::Undo(Script::Zero::Runtime& rt)\r\n" +
                            "        {{\r\n" +
                            "            LOG_CRI(\"Not implement: {1}\");\r\n" +
                            "        }}\r\n\r\n" +
                            "        Script::Zero::IUndoableFunction* {1}::Clone()\r\n" +
                            "        {{\r\n" +
                            "            return nullptr;\r\n" +
                            "        }}\r\n" +
                            "    }}\r\n" +
                            "}}\r\n",
                            t.Name.ToLower(), t.Name));
					}
					else
					{
						// Non-undoable stub: the class derives from IFunction and declares Execute
						// in place of Do, Undo and Clone.
						sw.Write(string.Format(
                            "#ifndef _H_SKILL_{0}_H_\r\n" +
                            "#define _H_SKILL_{0}_H_\r\n\r\n" +
                            "#include <script/zero/function/ifunction.h>\r\n\r\n" +
                            "namespace Script\r\n" +
                            "{{\r\n" +
                            "    namespace Skill\r\n" +
                            "    {{\r\n" +
                            "        class {1} : public Script::Zero::IFunction\r\n" +
                            "        {{\r\n" +
                            "        public:\r\n" +
                            "            Any Value() override;\r\n" +
                            "            void Execute(Script::Zero::Runtime& rt) override;\r\n\r\n" +
                            "        protected:\r\n" +
                            "            bool _OnInit() override;\r\n" +
                            "        }};\r\n" +
                            "    }}\r\n" +
                            "}}\r\n\r\n" +
                            "#endif //_H_SKILL_{0}_H_\r\n",
                            t.Name.ToUpper(), t.Name));

						// Each stubbed method except Value logs a critical "Not implement"
						// message; _OnInit still returns true and Value returns an empty Any.
						sw_cpp.Write(string.Format(
							"#include \"{0}.h\"\r\n" +
                            "#include <script/zero/runtime.h>\r\n" +
							"#include <common/log/log.h>\r\n\r\n" +
                            "namespace Script\r\n" +
                            "{{\r\n" +
                            "    namespace Skill\r\n" +
                            "    {{\r\n" +
                            "        bool {1}::_OnInit()\r\n" +
                            "        {{\r\n" +
                            "            LOG_CRI(\"Not implement: {1}\");\r\n" +
                            "            return true;\r\n" +
                            "        }}\r\n\r\n" +
                            "        Any {1}::Value()\r\n" +
                            "        {{\r\n" +
                            "            return Any();\r\n" +
                            "        }}\r\n\r\n" +
                            "        void {1}::Execute(Script::Zero::Runtime& rt)\r\n" +
                            "        {{\r\n" +
                            "            LOG_CRI(\"Not implement: {1}\");\r\n" +
                            "        }}\r\n" +
                            "    }}\r\n" +
                            "}}\r\n",
                            t.Name.ToLower(), t.Name));
					}
					// Writers are flushed and disposed right away so the files are complete and
					// their handles released before the next type is processed.
					sw.Flush();
					sw.Dispose();
					sw = null;
					sw_cpp.Flush();
					sw_cpp.Dispose();
					sw_cpp = null;
				}

				// The first DocumentAttribute found supplies the row and the zero declaration; the
				// return then skips the name-only fallback row.
				foreach (Object attr in attrs)
				{
					if (attr is DocumentAttribute)
					{
						DocumentAttribute doc = attr as DocumentAttribute;
						// Five fields in the header's column order: prototype, description, return
						// type, parameters, example.
						funcDoc.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\r\n", doc.Prototype, doc.Description, doc.Return, doc.Parameters, doc.Example);

						// Lines end with "\n" only, unlike the "\r\n" used in the CSV and code
						// builders.
						zCode.AppendFormat("function {0};\n", doc.Prototype);

						return;
					}
				}
				
				// Undocumented types still get a row: the name followed by four empty
				// tab-separated fields, keeping the five-column layout.
				funcDoc.AppendFormat("{0}\t\t\t\t\r\n", t.Name);
			}
		}

		private void EndDoc()
		{
			// Both CSV files are written with Encoding.Unicode (UTF-16), replacing any existing
			// file.
			StreamWriter sw = new StreamWriter("../../../../SDMobile/Doc/Design/02战斗系统/脚本函数说明.csv", false, Encoding.Unicode);
			// WriteLine adds one more line break after the final row, which already ends in
			// "\r\n".
			sw.WriteLine(funcDoc.ToString());
			sw.Flush();
			sw.Dispose();

			StreamWriter sw2 = new StreamWriter("../../../../SDMobile/Doc/Design/02战斗系统/脚本枚举说明.csv", false, Encoding.Unicode);
			sw2.WriteLine(enumDoc.ToString());
			sw2.Flush();
			sw2.Dispose();

			// Zero declarations are written as UTF-8 and overwrite the previous file.
			StreamWriter sw4 = new StreamWriter("../../../../SDMobile/Assets/Tables/skill/declaration.zero", false, Encoding.UTF8);
			sw4.Write(zCode.ToString());
			sw4.Flush();
			sw4.Dispose();

			// Closes the method, class and namespace braces opened in BeginDoc.
			iosCode.AppendLine("        }");
			iosCode.AppendLine("    }");
			iosCode.AppendLine("}");

			cppCode.AppendLine("}");
            // Inserting at position 0 places the include lines before the blank line and
            // constructor written by BeginDoc.
            cppCode.Insert(0, incCode.ToString());


			// Only the iosFile and cppFile steps are guarded; an exception from the three writes
			// above propagates to the caller.
			try
			{
				// If iosFile does not exist the constructor throws, control jumps to the catch,
				// and the cppFile step is skipped as well.
				StreamReader sr = new StreamReader(iosFile, Encoding.Unicode);
				String str = iosCode.ToString();
				// Writing only when the text differs leaves an unchanged file untouched, including
				// its modification time.
				if (sr.ReadToEnd() != str)
				{
					// The reader is disposed before a writer opens the same path, so this process
					// no longer holds the file when it is reopened for writing.
					sr.Dispose();
                    StreamWriter sw3 = new StreamWriter(iosFile, false, Encoding.Unicode);
					sw3.Write(str);
					sw3.Flush();
					sw3.Dispose();
				}
				else
				{
					sr.Dispose();
				}

				// Same compare-then-write step for the C++ file; it runs only if the iosFile step
				// completed without throwing.
				StreamReader sr2 = new StreamReader(cppFile, Encoding.Unicode);
				String str2 = cppCode.ToString();
				if (sr2.ReadToEnd() != str2)
				{
					sr2.Dispose();
					
                    //UTF8则报错，原则是工程中现存文件都用ASCII格式
					StreamWriter sw5 = new StreamWriter(cppFile, false, Encoding.ASCII);
					// Writes the same text that was just compared as str2.
					sw5.Write(cppCode.ToString());
					sw5.Flush();
					sw5.Dispose();
					sw5 = null;
				}
				else
				{
					sr2.Dispose();
				}
			}
			catch (Exception ex)
			{
				// The exception is logged with its message and stack trace and not rethrown, so
				// EndDoc returns normally after a failed write.
				CLogProcessor.Instance().LOG_CRI("Error: {0}, stack: {1}", ex.Message, ex.StackTrace);
			}
		}
	}
}
