// Namespaces that the game's files import and that hold nothing it uses (A* Pathfinding, SimpleFramework and old folders of the project).
namespace Pathfinding {
}
namespace SimpleFramework {
}
namespace Research.Engine {
}
namespace PelraVel.Commands {
}
namespace PelraVel.Events {
}
namespace Assets.Scripts.Audio {
}
namespace Assets.Scripts.CastFX {
}
namespace Assets.Scripts.EnemyFX {
}
namespace Assets.Scripts.Events {
}
// The game's mission namespace, which 17 files use without its using: Game.csproj imports it for all.
namespace WB.Missions {
}
