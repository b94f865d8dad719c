namespace rambo.battle {
	public class State_winBattle_599__Fun : global::haxe.lang.Function {
		
		public State_winBattle_599__Fun(global::haxe.lang.Function[] showNext, int[] currentTime, global::haxe.root.Array hqs, global::rambo.battle.State self) : base(0, 0) {
			this.showNext = showNext;
			this.currentTime = currentTime;
			this.hqs = hqs;
			this.self = self;
		}
		
		
		public global::haxe.lang.Function[] showNext;
		
		public int[] currentTime;
		
		public global::haxe.root.Array hqs;
		
		public global::rambo.battle.State self;
		
		/// <summary>
		/// Shows the next surviving building as taken (its destroy event only: the simulation and the
		/// result are not changed), then schedules itself 100 ms later for the one after.
		/// </summary>
		public override object __hx_invoke0_o() {
			if (( this.hqs.length <= 0 )) {
				return null;
			}
			
			global::rambo.battle.entities.Building b = ((global::rambo.battle.entities.Building) (this.hqs.shift()) );
			if (( this.self.eventHandler != null )) {
				this.self.eventHandler.ObjectDestroy(b.id);
			}
			
			if (( this.hqs.length > 0 )) {
				this.self.addTimeout(this.currentTime[0] += 100, this.showNext[0]);
			}
			
			return null;
		}
		
	}
}
