using UnityEngine;
using Rambo.Battle.Visualization;
using Rambo.Models;
using Rambo.Utils;
using Rambo.Battle.View;
using Rambo.Views.Behaviours;
using Rambo.Common;
using Rambo.Views.Common;

namespace Rambo.Views.Preview
{
}
