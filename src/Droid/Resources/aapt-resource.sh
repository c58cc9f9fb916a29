#!/usr/bin/env bash
# Writes src/Droid/Resources/Resource.designer.cs from the app's resources with Debian's aapt
# (apt-get install aapt android-framework-res). Run from the repository root.
set -e
export RGEN="$(mktemp -d)"; trap 'rm -rf "$RGEN"' EXIT
mkdir -p "$RGEN/res" && cp -r src/Droid/Resources/layout src/Droid/Resources/drawable src/Droid/Resources/values "$RGEN/res/" \
 && for f in "$RGEN"/res/*/*; do l="$(dirname "$f")/$(basename "$f" | tr A-Z a-z)"; [ "$f" = "$l" ] || mv "$f" "$l"; done \
 && aapt package -f -m -J "$RGEN" -M src/Droid/Properties/AndroidManifest.xml -S "$RGEN/res" -I /usr/share/android-framework-res/framework-res.apk \
 && python3 - <<'PY'
import re, glob, os
# aapt only takes lower-case file names; like Xamarin, give the fields back the case of the files in Resources/.
names = [os.path.splitext(os.path.basename(p))[0] for p in glob.glob('src/Droid/Resources/layout/*') + glob.glob('src/Droid/Resources/drawable/*')]
case = {n.lower(): n for n in names}
r = open(glob.glob(os.environ['RGEN'] + '/**/R.java', recursive=True)[0]).read()
out = ['// Resource.designer.cs — generated from R.java made by aapt (src/Droid/Resources/aapt-resource.sh); do not edit by hand.',
       'namespace CrossApp.Droid', '{', '    public partial class Resource', '    {']
for cls, body in re.findall(r'public static final class (\w+) \{(.*?)\n    \}', r, re.S):
    fields = re.findall(r'public static final int (\w+)=(0x[0-9a-fA-F]+);', body)
    if not fields: continue
    out.append('        public partial class %s' % (cls[0].upper() + cls[1:]))
    out.append('        {')
    for name, value in fields:
        out.append('            public const int %s = %s;' % (case.get(name, name) if cls != 'id' else name, value))
    out.append('        }')
out += ['    }', '}', '']
open('src/Droid/Resources/Resource.designer.cs', 'w').write('\n'.join(out))
PY
