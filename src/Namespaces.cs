// Namespaces named by the scripts' using lines; nothing in them is used.
namespace PelbeLix {
}

namespace MelvaFen {
}
