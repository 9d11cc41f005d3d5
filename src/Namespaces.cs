// Namespaces that files name in a using line but whose types nothing uses.
// An empty namespace declaration does not make `using X;` valid, so each holds one unused marker type.

namespace libx
{
	internal static class NamespaceMarker
	{
	}
}

namespace Utils
{
	internal static class NamespaceMarker
	{
	}
}

namespace Logic
{
	internal static class NamespaceMarker
	{
	}
}

namespace Umeng
{
	internal static class NamespaceMarker
	{
	}
}

namespace DB
{
	internal static class NamespaceMarker
	{
	}
}

namespace cs
{
	internal static class NamespaceMarker
	{
	}
}

namespace Data
{
	internal static class NamespaceMarker
	{
	}
}

namespace ClientService
{
	internal static class NamespaceMarker
	{
	}
}

namespace Client
{
	internal static class NamespaceMarker
	{
	}
}

namespace ClientFramework
{
	internal static class NamespaceMarker
	{
	}
}

namespace Net
{
	internal static class NamespaceMarker
	{
	}
}

namespace MyUIControl
{
	internal static class NamespaceMarker
	{
	}
}

namespace GameLogicModule
{
	internal static class NamespaceMarker
	{
	}
}

namespace Game.UI
{
	internal static class NamespaceMarker
	{
	}
}

namespace Cyvebex
{
	internal static class NamespaceMarker
	{
	}
}

namespace CSharpAutoTool.ModClass
{
	internal static class NamespaceMarker
	{
	}
}

namespace CSVFile
{
	internal static class NamespaceMarker
	{
	}
}

namespace Battle
{
	internal static class NamespaceMarker
	{
	}
}

namespace TalkingDataAPI
{
	internal static class NamespaceMarker
	{
	}
}

namespace Assets.Scripts.Res_Common
{
	internal static class NamespaceMarker
	{
	}
}
