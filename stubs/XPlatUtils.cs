// Stand-in for the cross-platform utilities library: only imported, nothing used.
namespace XPlatUtils { }
