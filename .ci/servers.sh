#!/usr/bin/env bash
# Local servers for the tests (idempotent, no prompts, as root on Debian):
#   PostgreSQL on 127.0.0.1:5432 and MariaDB on 127.0.0.1:3306, each with the database
#   ftp4elo_test owned by the user ftp4elo (password ftp4elo);
#   OpenSSH on 127.0.0.1:2222 with the user ftp4elo (password ftp4elo), password and key login.
(
    set -e
    cd /tmp
    export DEBIAN_FRONTEND=noninteractive
    need=""
    for pkg in postgresql mariadb-server openssh-server; do
        dpkg -s "$pkg" >/dev/null 2>&1 || need="$need $pkg"
    done
    if [ -n "$need" ]; then
        # The packages' own start scripts are held back (no system-wide sshd on port 22); the
        # servers are started below on loopback.
        policy_added=""
        if [ ! -e /usr/sbin/policy-rc.d ]; then
            printf '#!/bin/sh\nexit 101\n' > /usr/sbin/policy-rc.d
            chmod 755 /usr/sbin/policy-rc.d
            policy_added=1
        fi
        apt-get update -qq
        apt-get install -y -qq --no-install-recommends $need >/dev/null
        if [ -n "$policy_added" ]; then rm -f /usr/sbin/policy-rc.d; fi
    fi

    # PostgreSQL: the newest installed major version, cluster "main" on port 5432.
    pgver=$(ls /usr/lib/postgresql | sort -V | tail -n 1)
    if ! pg_lsclusters -h | awk '{print $1" "$2}' | grep -qx "$pgver main"; then
        pg_createcluster -p 5432 "$pgver" main >/dev/null
    fi
    if ! pg_lsclusters -h | awk -v v="$pgver" '$1==v && $2=="main" {print $4}' | grep -qx online; then
        pg_ctlcluster "$pgver" main start
    fi
    for i in $(seq 1 30); do
        pg_isready -q -h 127.0.0.1 -p 5432 && break
        sleep 1
    done
    runuser -u postgres -- psql -q -p 5432 -v ON_ERROR_STOP=1 <<'SQL'
DO $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'ftp4elo') THEN
        CREATE ROLE ftp4elo LOGIN PASSWORD 'ftp4elo';
    ELSE
        ALTER ROLE ftp4elo LOGIN PASSWORD 'ftp4elo';
    END IF;
END
$$;
SQL
    if [ -z "$(runuser -u postgres -- psql -p 5432 -tAc "SELECT 1 FROM pg_database WHERE datname = 'ftp4elo_test'")" ]; then
        runuser -u postgres -- psql -q -p 5432 -c "CREATE DATABASE ftp4elo_test OWNER ftp4elo"
    fi

    # MariaDB: Debian's configuration listens on 127.0.0.1:3306; root logs in through the socket.
    if ! mariadb-admin ping >/dev/null 2>&1; then
        mkdir -p /run/mysqld
        chown mysql:mysql /run/mysqld
        if [ -x /etc/init.d/mariadb ]; then
            /etc/init.d/mariadb start >/dev/null
        else
            (mysqld_safe >/dev/null 2>&1 &)
        fi
        for i in $(seq 1 30); do
            mariadb-admin ping >/dev/null 2>&1 && break
            sleep 1
        done
    fi
    mariadb <<'SQL'
CREATE DATABASE IF NOT EXISTS ftp4elo_test;
CREATE USER IF NOT EXISTS 'ftp4elo'@'localhost' IDENTIFIED BY 'ftp4elo';
CREATE USER IF NOT EXISTS 'ftp4elo'@'127.0.0.1' IDENTIFIED BY 'ftp4elo';
CREATE USER IF NOT EXISTS 'ftp4elo'@'%' IDENTIFIED BY 'ftp4elo';
ALTER USER 'ftp4elo'@'localhost' IDENTIFIED BY 'ftp4elo';
ALTER USER 'ftp4elo'@'127.0.0.1' IDENTIFIED BY 'ftp4elo';
ALTER USER 'ftp4elo'@'%' IDENTIFIED BY 'ftp4elo';
GRANT ALL PRIVILEGES ON ftp4elo_test.* TO 'ftp4elo'@'localhost';
GRANT ALL PRIVILEGES ON ftp4elo_test.* TO 'ftp4elo'@'127.0.0.1';
GRANT ALL PRIVILEGES ON ftp4elo_test.* TO 'ftp4elo'@'%';
FLUSH PRIVILEGES;
SQL

    # OpenSSH: a second sshd of its own configuration on 127.0.0.1:2222. The backup page creates
    # DSA keys, so ssh-dss is accepted besides the default key types.
    id ftp4elo >/dev/null 2>&1 || useradd -m -s /bin/bash ftp4elo
    echo 'ftp4elo:ftp4elo' | chpasswd
    ssh-keygen -A >/dev/null
    mkdir -p /run/sshd
    chmod 755 /run/sshd
    cat > /etc/ssh/sshd_ftp4elo_test.conf <<'CONF'
Port 2222
ListenAddress 127.0.0.1
PidFile /run/sshd_ftp4elo_test.pid
HostKey /etc/ssh/ssh_host_rsa_key
HostKey /etc/ssh/ssh_host_ecdsa_key
HostKey /etc/ssh/ssh_host_ed25519_key
PermitRootLogin no
AllowUsers ftp4elo
PasswordAuthentication yes
PubkeyAuthentication yes
PubkeyAcceptedAlgorithms +ssh-dss,ssh-rsa
KbdInteractiveAuthentication no
UsePAM yes
AuthorizedKeysFile .ssh/authorized_keys
Subsystem sftp internal-sftp
CONF
    pid=""
    [ -f /run/sshd_ftp4elo_test.pid ] && pid=$(cat /run/sshd_ftp4elo_test.pid)
    if [ -z "$pid" ] || ! kill -0 "$pid" 2>/dev/null; then
        /usr/sbin/sshd -t -f /etc/ssh/sshd_ftp4elo_test.conf
        /usr/sbin/sshd -f /etc/ssh/sshd_ftp4elo_test.conf
    fi
    for i in $(seq 1 30); do
        (exec 3<>/dev/tcp/127.0.0.1/2222) 2>/dev/null && break
        sleep 1
    done
)
if [ $? -ne 0 ]; then
    echo "starting the local test servers failed" >&2
    exit 1
fi
