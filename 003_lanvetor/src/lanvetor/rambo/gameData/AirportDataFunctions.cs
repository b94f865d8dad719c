/*
 * Defines four one-argument callable objects that each reduce a value to an int and return it as a
 * double through the Function call path. The two Fun_2 classes first render the argument as text
 * and then parse an integer from it, while the two Fun classes convert the argument straight to
 * int. Each Dispatch class matches its new counterpart line for line. In every case,
 * __hx_invoke1_f uses the numeric argument when the dynamic one is Runtime.undefined and then
 * calls Delegate.
 */
using System;
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.gameData{
    public class AirportData_Dispatch_692__Fun_2 : Function
    {
    	/// <summary>
    	/// Declares the function as taking one argument; the constructor body does nothing else.
    	/// </summary>
    	public  AirportData_Dispatch_692__Fun_2() : base(1, 1)
    	{
    		unchecked {
    			{
    			}
    			
    		}
    		
    	}
    	
    	
    	public static  AirportData_Dispatch_692__Fun_2 __hx_current;
    	
    	public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
    		// A number passed in the float slot is turned into text too, so Delegate parses a
    		// string whichever slot carried the value.
    		string a = (__fn_dyn1 == Runtime.undefined ? Runtime.toString(((double) (__fn_float1) )) : Runtime.toString(__fn_dyn1));
    		unchecked {
    			// The int from Delegate is widened to double because this overload must return
    			// double, and the conversion is exact for every int.
    			return global::System.Convert.ToDouble(this.Delegate(a));
    		}
    		
    	}
    	
    	
    	public   int Delegate(string k){
    		unchecked {
    			// Std.parseInt reads an integer from the text, and Runtime.toInt converts that
    			// result to a plain int.
    			return Runtime.toInt(global::haxe.root.Std.parseInt(k));
    		}
    		
    	}
    	
    	
    }
    
    
    public class AirportData_Dispatch_692__Fun : Function
    {
    	public  AirportData_Dispatch_692__Fun() : base(1, 1)
    	{
    		unchecked {
    			{
    			}
    			
    		}
    		
    	}
    	
    	
    	public static  AirportData_Dispatch_692__Fun __hx_current;
    	
    	public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
    		// The float argument is boxed only when the dynamic slot holds Runtime.undefined, so
    		// Delegate receives one object either way.
    		object v1 = ((__fn_dyn1 == Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1);
    		unchecked {
    			return global::System.Convert.ToDouble(this.Delegate(v1));
    		}
    		
    	}
    	
    	
    	public   int Delegate(object v1){
    		unchecked {
    			// Unlike the Fun_2 variants, this does no text parsing and converts the value as
    			// it is.
    			return Runtime.toInt(v1);
    		}
    		
    	}
    	
    	
    }
    
    
    public class AirportData_new_692__Fun_2 : Function
    {
    	public  AirportData_new_692__Fun_2() : base(1, 1)
    	{
    		unchecked {
    			{
    			}
    			
    		}
    		
    	}
    	
    	
    	public static  AirportData_new_692__Fun_2 __hx_current;
    	
    	public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
    		string a = (__fn_dyn1 == Runtime.undefined ? Runtime.toString(((double) (__fn_float1) )) : Runtime.toString(__fn_dyn1));
    		unchecked {
    			return global::System.Convert.ToDouble(this.Delegate(a));
    		}
    		
    	}
    	
    	
    	public   int Delegate(string k){
    		unchecked {
    			return Runtime.toInt(global::haxe.root.Std.parseInt(k));
    		}
    		
    	}
    	
    	
    }
    
    
    public class AirportData_new_692__Fun : Function
    {
    	public  AirportData_new_692__Fun() : base(1, 1)
    	{
    		unchecked {
    			{
    			}
    			
    		}
    		
    	}
    	
    	
    	public static  AirportData_new_692__Fun __hx_current;
    	
    	public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
    		object v1 = ((__fn_dyn1 == Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1);
    		unchecked {
    			return global::System.Convert.ToDouble(this.Delegate(v1));
    		}
    		
    	}
    	
    	
    	public   int Delegate(object v1){
    		unchecked {
    			return Runtime.toInt(v1);
    		}
    		
    	}
    	
    	
    }
    
    
}
