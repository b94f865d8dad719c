/*
 * Defines the recruit kinds as a parameterized enum. New and Refill are shared instances without
 * parameters, while each Change call builds a new instance that holds its refund value.
 */
namespace rambo.modules._UnitsModule
{
	public class RecruitType : global::haxe.lang.ParamEnum
	{
		
		public RecruitType(int index, object[] @params) : base(index, @params)
		{
		}
		
		
		public static readonly global::rambo.modules._UnitsModule.RecruitType New = new global::rambo.modules._UnitsModule.RecruitType(0, null);
		
		public static readonly global::rambo.modules._UnitsModule.RecruitType Refill = new global::rambo.modules._UnitsModule.RecruitType(1, null);
		
		public static global::rambo.modules._UnitsModule.RecruitType Change(object refund)
		{
			return new global::rambo.modules._UnitsModule.RecruitType(2, new object[]{refund});
		}
		
		/// <summary>
		/// getTag uses the index to read this array, so the names must stay in order 0, 1, 2.
		/// </summary>
		public static readonly string[] __hx_constructs = new string[]{"New", "Refill", "Change"};
		
		public override string getTag()
		{
			return global::rambo.modules._UnitsModule.RecruitType.__hx_constructs[this.index];
		}
		
	}
}
