/*
 * Represents a clan member's rank as a small value type around a private enum, and answers the
 * permission checks for map editing, carrier items and heroes, requests, war, perks and member
 * management. Rank follows the enum's numeric order, where Leader is lowest in value and highest
 * in rank. IsUpwards, the management checks and CompareTo all read that order. Roles are parsed
 * from strings by enum name, ignoring case, and are written back as lower-case names for display
 * and localization.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Elravan.Locale;
using Elravan.Utils;
using Rambo.Utils;
using lanvetor.rambo.clanData;
using UnityEngine;

namespace Rambo.Clan {
    public struct ClanMemberRole: IMapEditableRestriction, IComparable<ClanMemberRole> {
        
        /// <summary>
        /// default(ClanMemberRole) holds Leader, the enum's zero value, not None.
        /// </summary>
        private readonly Role _role;

        private ClanMemberRole(Role role) {
            _role = role;
        }
        
        /// <summary>
        /// Declaration order sets rank, so a smaller value is a higher rank; None is 100, below
        /// every real role.
        /// </summary>
        private enum Role {
            // ReSharper disable InconsistentNaming
            Leader, Officer, Defender, Soldier,
            None = 100,
            // ReSharper restore InconsistentNaming
        }

        private static readonly Dictionary<Role, Color> _roleColors = new Dictionary<Role, Color> {
            {Role.Leader, Converter.HexToColor(0x9E35EB)},
            {Role.Officer, Converter.HexToColor(0x219D04)},
            {Role.Defender, Converter.HexToColor(0xF36E00)},
            {Role.Soldier, Converter.HexToColor(0x616161)}
        };

        /// <summary>
        /// Enum.GetValues returns members sorted by value, so the result runs Leader, Officer,
        /// Defender, Soldier, with None skipped; each one is rebuilt through Create(string) from
        /// its lower-case name.
        /// </summary>
        public static ClanMemberRole[] GetValues()
        {
            var values = Enum.GetValues(typeof (Role));
            var roles = new List<ClanMemberRole>();
            for (var i = 0; i < values.Length; i++)
                if ((Role) values.GetValue(i) != Role.None)
                    roles.Add(Create(values.GetValue(i).ToString().ToLower()));
            return roles.ToArray();
        }

        public static ClanMemberRole Create(ClanMember member) {
            return member == null ? new ClanMemberRole(Role.None) : Create(member.role);
        }

        /// <summary>
        /// Parsing ignores case, so "officer" and "Officer" both give Officer; a name outside the
        /// enum makes Enum.Parse throw ArgumentException.
        /// </summary>
        public static ClanMemberRole Create(string role) {
            return new ClanMemberRole((Role) Enum.Parse(typeof (Role), role, true));
        }
        
        public bool IsLeader {
            get { return _role == Role.Leader; }
        }

        /// <summary>
        /// True when this role ranks strictly above the given one: Officer (1) is upwards of
        /// Defender (2), but not of Officer or Leader.
        /// </summary>
        public bool IsUpwards(ClanMemberRole role) {
            return _role < role._role;
        }

        public bool CanEdit() {
            return _role == Role.Leader;
        }

        public bool CanEditCarrierItems() {
            return _role == Role.Leader || _role == Role.Officer;
        }

        public bool CanMoveCarrierHeroes(bool isOwnHero) {
            return _role == Role.Leader || _role == Role.Officer ||
                _role == Role.Defender && isOwnHero;
        }

        public bool CanRemoveCarrierHeroes(bool isOwnHero) {
            return _role == Role.Leader || isOwnHero;
        }
        
        public bool CanManageRequests() {
            return _role == Role.Leader || _role == Role.Officer;
        }

        public bool CanManageWar() {
            return _role == Role.Leader || _role == Role.Officer;
        }

        /// <summary>
        /// An Officer may act only on Defenders and Soldiers, not on another Officer or the Leader.
        /// </summary>
        public bool CanChangeRoleTo(ClanMemberRole memberRole) {
            return (_role == Role.Leader || _role == Role.Officer) && IsUpwards(memberRole);
        }

        public bool CanRemove(ClanMemberRole memberRole) {
            return (_role == Role.Leader || _role == Role.Officer) && IsUpwards(memberRole);
        }

        public bool CanResearchPerks()
        {
            return _role == Role.Leader || _role == Role.Officer;
        }

        /// <summary>
        /// Higher rank compares greater: Leader against Soldier gives 1 because 0 &lt; 3, so an
        /// ascending sort lists None first and Leader last.
        /// </summary>
        public int CompareTo(ClanMemberRole other) {
            if (_role == other._role)
                return 0;
            return _role > other._role ? -1 : 1;
        }

        public override string ToString() {
            return _role.ToString().ToLower();
        }

        public override bool Equals(object obj) {
            return obj != null && _role == ((ClanMemberRole) obj)._role;
        }

        public override int GetHashCode() {
            return _role.GetHashCode();
        }

        /// <summary>
        /// Looks up the lower-case role name in Locale and strips anything shaped like an opening
        /// or closing tag, so "&lt;b&gt;Leader&lt;/b&gt;" becomes "Leader".
        /// </summary>
        public string Localize() {
            return Regex.Replace(Locale.TryGet(_role.ToString().ToLower()), "(\\<(\\/?[^>]+)>)", string.Empty);
        }
        
        public Color Color {
            get { return _roleColors[_role]; }
        }

        public static bool operator ==(ClanMemberRole role1, ClanMemberRole role2) {
            return role1 == null ? role2 == null : role1.Equals(role2);
        }

        public static bool operator !=(ClanMemberRole role1, ClanMemberRole role2) {
            return !(role1 == role2);
        }
        
    }
}
