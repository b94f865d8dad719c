/*
 * Names the game's audio clips and tracks: UI and battle sounds, resource collection and building
 * sounds, two music tracks, jingles and fireworks. None is the zero default.
 */
namespace Elravan.Audio
{
	public enum AudioLibrary
	{
		None,
		MapItemSelect,
		BattleSetTarget,
		BattleObjectDestroyed,
		OpenChest,
		BattleSpawnUnit,
		Sound_collect_bucks,
		Sound_collect_iron,
		Sound_collect_product,
		Sound_collect_stone,
		Sound_collect_wood,
		Sound_open_map,
		Sound_switch_tab,
		Sound_energy_receive,
		Sound_energy_need,
		Sound_build_complete,
		Sound_open_window,
		Sound_click,
		Sound_builder_knock,
		Sound_builder_spin,
		Sound_building_move,
		Sound_building_place,
		Sound_build_canceled,
		Music_battle,
		Music_base,
		Jingle_start,
		Jingle_win,
		Jingle_loose,
		Sound_firework
	}
}
