// Namespaces that files of the program import but that hold no type of their own.
namespace TALNOTIA.Enums { }
namespace TALNOTIA.Localization { }
namespace TALNOTIA.Models.Data { }
namespace TALNOTIA.Net { }
