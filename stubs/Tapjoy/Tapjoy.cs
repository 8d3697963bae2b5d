// Stand-in for the Tapjoy ad SDK's namespace, which SubMenuListener and Timer name; nothing of it is called.
namespace Tapjoy
{
}
