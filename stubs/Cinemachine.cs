// Replacement for the Cinemachine library, which the level managers only name by `using`.
namespace Cinemachine
{
}
