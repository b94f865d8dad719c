using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// One row of the war's damage top: a member's name and war damage, in the enemy's colour when the member
    /// belongs to the enemy clan.
    /// </summary>
    public class TopDamageElement : MonoBehaviour
    {
        [SerializeField] private Text _name;
        [SerializeField] private Text _damage;
        [SerializeField] private Color _ownColor = Color.white;
        [SerializeField] private Color _enemyColor = Color.red;

        public void Init(string playerName, int damage, bool isEnemy)
        {
            _name.text = playerName;
            _damage.text = Formatter.SplitNumber(damage);
            _name.color = isEnemy ? _enemyColor : _ownColor;
        }
    }
}
