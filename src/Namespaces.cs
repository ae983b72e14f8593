// Namespaces the files name in `using` only; nothing of theirs is used.
namespace CommunityLib
{
}

namespace AdsSystem
{
}
