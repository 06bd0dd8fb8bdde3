using GameCore;

namespace core.script.function
{
}
