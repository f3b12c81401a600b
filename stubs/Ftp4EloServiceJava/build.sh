#!/usr/bin/env bash
# Builds the stand-in for the import service's Java libraries (see src/): belveza-ftp4elo.jar and
# belveza-jdbc-tester.jar, with the JDBC drivers from Debian's packages (libpostgresql-jdbc-java,
# libmariadb-java) beside them, into bin/lib -- and into each folder given, e.g. the lib folder
# beside the program (src/bin/Debug/net48/lib), where it looks for them (Ftp4EloGlobals.LibPath).
set -euo pipefail
targets=()
for target in "$@"; do targets+=("$(realpath -m "$target")"); done
cd "$(dirname "$0")"
rm -rf bin/classes bin/lib
mkdir -p bin/classes/ftp4elo bin/classes/tester bin/lib
javac --release 17 -d bin/classes/ftp4elo src/belveza/ftp4elo/meta/*.java src/belveza/ftp4elo/actions/*.java
javac --release 17 -d bin/classes/tester src/belvezajdbctester/*.java
jar cf bin/lib/belveza-ftp4elo.jar -C bin/classes/ftp4elo .
jar cf bin/lib/belveza-jdbc-tester.jar -C bin/classes/tester .
for driver in postgresql.jar mariadb-java-client.jar; do
    if [ -f "/usr/share/java/$driver" ]; then cp "/usr/share/java/$driver" bin/lib/; fi
done
for target in ${targets[@]+"${targets[@]}"}; do
    mkdir -p "$target"
    cp bin/lib/*.jar "$target"/
done
