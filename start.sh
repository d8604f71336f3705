#!/usr/bin/env bash
# Builds if needed, points the settings at the stand-in servers from stubs/, starts them, runs
# Carbon on Mono (under Xvfb where there is no display) and stops the stand-ins afterwards.
set -u
cd "$(dirname "$0")"
command -v mono >/dev/null 2>&1 || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete xvfb xauth >/dev/null; } || exit 1

dotnet build Carbon.slnx -nologo -v q || exit 1

export MONO_IOMAP=all
export XDG_CONFIG_HOME="${XDG_CONFIG_HOME:-$HOME/.config}"
free_port() { python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1",0)); print(s.getsockname()[1])'; }
port=$(free_port)
spider=$(free_port); push_port=$(free_port); bridge_port=$(free_port); listing_port=$(free_port); update_port=$(free_port)

# The settings file (ApplicationData/Carbon/Config/config.xml) gets the stand-ins' addresses;
# every other setting it holds stays as it is.
config="$XDG_CONFIG_HOME/Carbon/Config/config.xml"
mkdir -p "$(dirname "$config")"
python3 - "$config" "127.0.0.1:$port" "127.0.0.1:$spider" "$push_port" "$bridge_port" "$listing_port" "http://127.0.0.1:$update_port" <<'PY'
import os, sys, xml.etree.ElementTree as ET
path, host, spider = sys.argv[1], sys.argv[2], sys.argv[3]
push, bridge, listing = "127.0.0.1:" + sys.argv[4], "http://127.0.0.1:%s/AdService.asmx" % sys.argv[5], "http://127.0.0.1:" + sys.argv[6]
update = sys.argv[7]
root = ET.parse(path).getroot() if os.path.exists(path) else ET.Element("Config")
section = root.find("AppsConfig")
if section is None:
    section = ET.SubElement(root, "AppsConfig")
for name, value in (("ARHOST_HTTP", host), ("PHPFolder", "licence"),
                    ("Host_MobileSpider", spider), ("Host_AS24Spider", spider), ("Host_EbayKleinanzeigenSpider", spider),
                    ("Host_AlternateMobile", push), ("Host_AlternateEbayKl", push), ("Host_InterfaceBridge", bridge),
                    ("MarketPageBase_AS24", listing), ("MarketPageBase_EbayKleinanzeigen", listing),
                    ("UpdateVersionURL", update + "/version.txt"), ("UpdateURL", update + "/CarbonSetup.exe")):
    element = section.find(name)
    if element is None:
        element = ET.SubElement(section, name)
    element.text = value
ET.ElementTree(root).write(path, encoding="utf-8", xml_declaration=True)
PY

# The routing stand-in answers routing.php under the licence folder on the licence stand-in's port,
# with routes to the spider and push stand-ins started here.
routes=$(mktemp)
printf '* Mobile Spider 127.0.0.1:%s\n* Mobile SpiderBackup 127.0.0.1:%s\n* Mobile Alternate 127.0.0.1:%s\n* EbayKleinanzeigen Alternate 127.0.0.1:%s\n' \
  "$spider" "$spider" "$push_port" "$push_port" > "$routes"
mono stubs/Servers/bin/Debug/net48/CarbonStandIns.exe "licence=$port" "routing=$port=licence=$routes" "update=$update_port" \
  "spider=$spider" "push=$push_port" "bridge=$bridge_port" "listing=$listing_port" &
standins=$!
trap 'kill $standins 2>/dev/null; rm -f "$routes"' EXIT
sleep 1

run=(mono src/bin/Debug/net48/Carbon.exe)
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a -s "-screen 0 1600x1000x24" "${run[@]}")
"${run[@]}"
