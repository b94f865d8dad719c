namespace rambo.battle {
	public class State_winBattle_595__Fun : global::haxe.lang.Function {
		
		public State_winBattle_595__Fun(global::rambo.battle.State self) : base(2, 1) {
			this.self = self;
		}
		
		
		public global::rambo.battle.State self;
		
		/// <summary>
		/// Orders the standing buildings nearest the headquarters first, then by id, so the
		/// surviving base is shown from its centre outwards.
		/// </summary>
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			global::rambo.battle.entities.Building b = ((global::rambo.battle.entities.Building) (__fn_dyn2) );
			global::rambo.battle.entities.Building a = ((global::rambo.battle.entities.Building) (__fn_dyn1) );
			int cx = ( (this.self.hq != null) ) ? (this.self.hq.posX) : (0);
			int cy = ( (this.self.hq != null) ) ? (this.self.hq.posY) : (0);
			int da = ( ( ( a.posX - cx ) * ( a.posX - cx ) ) + ( ( a.posY - cy ) * ( a.posY - cy ) ) );
			int db = ( ( ( b.posX - cx ) * ( b.posX - cx ) ) + ( ( b.posY - cy ) * ( b.posY - cy ) ) );
			if (( da != db )) {
				return ( (da < db) ) ? (-1.0) : (1.0);
			}
			
			return ((double) (( a.id - b.id )) );
		}
		
	}
}
