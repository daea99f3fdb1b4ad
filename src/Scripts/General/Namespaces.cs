// Namespaces that files import but that hold none of the game's types here.
namespace ns { }
namespace super { }
namespace NsLevel { }
namespace NsAI { }
namespace NsStats { }
namespace NsPersistance { }
namespace NsBuff { }
