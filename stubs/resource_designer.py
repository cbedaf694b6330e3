# Build step standing in for the Xamarin.Android build's own: makes the Resource class (R) from
# src/Resources with Debian's aapt. Usage: resource_designer.py PROJECT_DIR OBJ_DIR
import os, shutil, subprocess, sys

project, obj = sys.argv[1], sys.argv[2]
res, gen = os.path.join(obj, "res"), os.path.join(obj, "gen")
shutil.rmtree(res, ignore_errors=True)
os.makedirs(gen, exist_ok=True)
names = {}  # aapt takes no capitals in file names: keep each file's own case for the class
for kind in os.listdir(os.path.join(project, "Resources")):
    os.makedirs(os.path.join(res, kind))
    for name in os.listdir(os.path.join(project, "Resources", kind)):
        names[os.path.splitext(name)[0].lower()] = os.path.splitext(name)[0]
        shutil.copy(os.path.join(project, "Resources", kind, name), os.path.join(res, kind, name.lower()))
subprocess.run(["aapt", "package", "-f", "-m", "-J", gen, "-M", os.path.join(project, "Properties", "AndroidManifest.xml"),
                "-S", res, "-I", "/usr/share/android-framework-res/framework-res.apk", "--output-text-symbols", gen], check=True)
classes = {}
for line in open(os.path.join(gen, "R.txt")):
    java_type, kind, name, value = line.split(maxsplit=3)
    if java_type == "int":
        name = names.get(name, name) if kind in ("drawable", "layout", "mipmap") else name
        classes.setdefault(kind, []).append(f"\t\t\tpublic const int {name} = {value.strip()};")
with open(os.path.join(obj, "Resource.designer.cs"), "w") as out:
    out.write("// Made by stubs/resource_designer.py from aapt's R.txt.\nnamespace Droga_Krzyzowa\n{\n\tpublic partial class Resource\n\t{\n")
    for kind, fields in classes.items():
        out.write(f"\t\tpublic partial class {kind[0].upper() + kind[1:]}\n\t\t{{\n" + "\n".join(fields) + "\n\t\t}\n")
    out.write("\t}\n}\n")
