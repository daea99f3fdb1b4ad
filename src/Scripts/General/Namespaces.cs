// Namespaces that files import but that hold none of the game's types here.
namespace NsLevel { }
namespace NsAI { }
namespace NsStats { }
namespace NsPersistance { }
namespace NsBuff { }
