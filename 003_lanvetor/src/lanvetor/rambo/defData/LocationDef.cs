/*
 * Builds a location's geometry and identifiers from a dynamic object: two point lists named
 * contours, a list of deploy areas that are each a point list of their own, and three strings.
 * Every point becomes a lanvetor.rambo.vector.Vector by passing the raw element to its
 * constructor. All results are stored once in the constructor and returned unchanged by the
 * properties.
 */
using System;

namespace lanvetor.rambo.defData {

	public class LocationDef  {
		public LocationDef(object value) {
			// The cast requires the field to be a haxe Array. The loop then writes each converted
			// point to the same index it had in the source, working from the end to the start.
			haxe.root.Array battleItems = (haxe.root.Array)haxe.lang.Runtime.getField(value, "battleContour", 424616834, true);
			int battleCount = battleItems.length;
			lanvetor.rambo.vector.Vector[] battlePoints = new lanvetor.rambo.vector.Vector[battleCount];
			while (battleCount-- > 0) {
				battlePoints[battleCount] = new lanvetor.rambo.vector.Vector(battleItems.__get(battleCount));
			}
			_battleContour = battlePoints;
			haxe.root.Array buildItems = (haxe.root.Array)haxe.lang.Runtime.getField(value, "buildContour", 735533132, true);
			int buildCount = buildItems.length;
			lanvetor.rambo.vector.Vector[] buildPoints = new lanvetor.rambo.vector.Vector[buildCount];
			while (buildCount-- > 0) {
				buildPoints[buildCount] = new lanvetor.rambo.vector.Vector(buildItems.__get(buildCount));
			}
			_buildContour = buildPoints;
			haxe.root.Array deployItems = (haxe.root.Array)haxe.lang.Runtime.getField(value, "deploy", 1837295143, true);
			int deployCount = deployItems.length;
			// deploy is a jagged array. The outer array has one slot per area, and each area gets
			// its own array sized to its point count, so [[a,b],[c]] gives inner lengths 2 and 1.
			lanvetor.rambo.vector.Vector[][] deployAreas = new lanvetor.rambo.vector.Vector[deployCount][];
			while (deployCount-- > 0) {
				// Each outer element must itself be an Array, or this cast throws
				// InvalidCastException.
				haxe.root.Array areaItems = (haxe.root.Array)deployItems.__get(deployCount);
				int pointCount = areaItems.length;
				lanvetor.rambo.vector.Vector[] areaPoints = new lanvetor.rambo.vector.Vector[pointCount];
				while (pointCount-- > 0) {
					areaPoints[pointCount] = new lanvetor.rambo.vector.Vector(areaItems.__get(pointCount));
				}
				deployAreas[deployCount] = areaPoints;
			}
			_deploy = deployAreas;
			// These three strings are read without any presence check and are converted with
			// Runtime.toString.
			_deployType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "deployType", 745579649, true));
			_prefabId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "prefabId", 1744026495, true));
			_terrainType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "terrainType", 1966229775, true));
		}

		public string terrainType {
			get { return _get_terrainType(); }
		}

		public string prefabId {
			get { return _get_prefabId(); }
		}

		public string deployType {
			get { return _get_deployType(); }
		}

		public lanvetor.rambo.vector.Vector[][] deploy {
			get { return _get_deploy(); }
		}

		public lanvetor.rambo.vector.Vector[] buildContour {
			get { return _get_buildContour(); }
		}

		public lanvetor.rambo.vector.Vector[] battleContour {
			get { return _get_battleContour(); }
		}

		protected lanvetor.rambo.vector.Vector[] _get_battleContour() {
			return this._battleContour;
		}

		protected lanvetor.rambo.vector.Vector[] _get_buildContour() {
			return this._buildContour;
		}

		protected lanvetor.rambo.vector.Vector[][] _get_deploy() {
			return this._deploy;
		}

		protected string _get_deployType() {
			return this._deployType;
		}

		protected string _get_prefabId() {
			return this._prefabId;
		}

		protected string _get_terrainType() {
			return this._terrainType;
		}

		protected lanvetor.rambo.vector.Vector[] _battleContour;

		protected lanvetor.rambo.vector.Vector[] _buildContour;

		protected lanvetor.rambo.vector.Vector[][] _deploy;

		protected string _deployType;

		protected string _prefabId;

		protected string _terrainType;
	}
}
