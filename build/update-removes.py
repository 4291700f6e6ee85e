#!/usr/bin/env python3
"""Recomputes the <Compile Remove> list of Game.csproj: builds, lists every file that the
compiler names in an error, builds again, until the build is clean.

  python3 build/update-removes.py            start from every file of src/
  python3 build/update-removes.py PREFIX...  keep the list, but try again the listed files under PREFIX
"""
import os
import re
import subprocess
import sys

TOP = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
PROJ = os.path.join(TOP, "Game.csproj")
BEGIN, END = "  <ItemGroup Label=\"NotYetCompiling\">\n", "  </ItemGroup>\n"
ERR = re.compile(r"^(?:\s*\d+>)?(.+?\.cs)\(\d+,\d+\): error (CS\d+)", re.M)


def read_list():
    text = open(PROJ).read()
    start = text.index(BEGIN)
    return re.findall(r'<Compile Remove="([^"]+)" />', text[start:text.index(END, start)])


def write_list(files):
    text = open(PROJ).read()
    body = "".join('    <Compile Remove="%s" />\n' % f for f in sorted(set(files)))
    start = text.index(BEGIN)
    end = text.index(END, start)
    open(PROJ, "w").write(text[:start] + BEGIN + body + text[end:])


def build():
    out = subprocess.run(["dotnet", "build", PROJ, "-nologo", "-clp:NoSummary", "-v:q"],
                         capture_output=True, text=True, cwd=TOP).stdout
    bad = set()
    for path, code in ERR.findall(out):
        path = os.path.relpath(os.path.abspath(os.path.join(TOP, path.strip())), TOP)
        if not path.startswith("src" + os.sep):
            print(out)
            sys.exit("errors outside src/: fix them first")
        bad.add(path)
    return bad


def main():
    prefixes = sys.argv[1:]
    current = read_list()
    removed = {f for f in current if prefixes and not any(f.startswith(p) for p in prefixes)}
    while True:
        write_list(removed)
        bad = build()
        print("%d files out, %d new errors" % (len(removed), len(bad)), flush=True)
        if not bad:
            break
        removed |= bad
    return 0


if __name__ == "__main__":
    sys.exit(main())
