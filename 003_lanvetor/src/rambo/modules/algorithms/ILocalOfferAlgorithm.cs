/*
 * Contract for getting an offer pack from a tier and an array of hero exceptions.
 */
using System;
using haxe.root;
using haxe.lang;
namespace rambo.modules.algorithms
{
	public interface ILocalOfferAlgorithm : IHxObject
	{
		object getPack(string tier, haxe.root.Array heroExceptions);
		
	}
}
